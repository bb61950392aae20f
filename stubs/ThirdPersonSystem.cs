// Stand-in for the third-person controller plug-in's classes that the scripts use
// (MelraTo.ThirdPersonSystem). The hero's motion through space (physics, root motion) is not rebuilt:
// the host places the hero. What is kept: the input's Move and jump button, a jump that plays the
// hero's Jump state, and letting go of a climbed object.
using UnityEngine;

namespace MelraTo.ThirdPersonSystem
{
    [System.Serializable]
    public class InputButton
    {
        public bool IsPressed;

        public void SetButtonState(bool pressed, bool held, bool released) => IsPressed = pressed;
    }

    public class UnityInputManager : MonoBehaviour
    {
        public Vector2 Move;
        public InputButton jumpButton = new InputButton();

        // A press lasts one frame.
        private void LateUpdate() => jumpButton.IsPressed = false;
    }

    public class ThirdPersonSystem : MonoBehaviour { }
    public class Locomotion : MonoBehaviour { }
    public class FallAbility : MonoBehaviour { }

    public class JumpAbility : MonoBehaviour
    {
        private void Update()
        {
            if (GetComponent<UnityInputManager>().jumpButton.IsPressed)
                GetComponent<Animator>().Play("Jump", 0, 0);
        }
    }
}

namespace MelraTo.ThirdPersonSystem.ClimbingSystem
{
    public class ClimbingAbility : MonoBehaviour
    {
        public void SetLeaveObject() => transform.parent = null;
    }

    public class ClimbLadderAbility : MonoBehaviour
    {
        public void SetLeaveObject() => transform.parent = null;
    }
}
