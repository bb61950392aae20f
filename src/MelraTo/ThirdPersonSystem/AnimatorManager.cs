/*
 * Keeps the Animator found in Awake. From the first SetAnimatorState call on, Update runs that
 * state's transition and layer-weight steps every frame; before that call, Update does nothing.
 */
using UnityEngine;

namespace MelraTo.ThirdPersonSystem
{
    public class AnimatorManager : MonoBehaviour
    {
        private Animator m_Animator;
        private AnimatorState m_State;

        private void Awake()
        {
            m_Animator = GetComponent<Animator>();
        }

        // Cross-fades to the state once, then eases its layer every frame
        public void SetAnimatorState(string state)
        {
            m_State = new AnimatorState(state, 0, 0.1f);
        }

        private void Update()
        {
            if (m_State == null)
                return;

            m_State.DoTransition(m_Animator);
            m_State.UpdateLayerWeight(m_Animator);
        }
    }
}
