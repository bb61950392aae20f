/*
 * Moves this object straight down at speedMove units per second until it reaches height zero, then
 * snaps it to zero, ends the run and stops.
 */
using MelraTo.ThirdPersonSystem;
using UnityEngine;

public class MoveDown : MonoBehaviour
{
    public float speedMove = 10f;
    private bool stopMove;

    private void Update()
    {
        if (stopMove)
            return;

        transform.Translate(Vector3.down * speedMove * Time.deltaTime);
        if (transform.position.y <= 0f)
        {
            transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
            // The landing animation plays only when the current hero itself carries a MoveDown
            // component.
            MoveDown heroMoveDown = Modules.myHeroNow.GetComponent<MoveDown>();
            if (heroMoveDown != null)
            {
                AnimatorManager characterAnimator = Modules.myHeroNow.GetComponent<AnimatorManager>();
                characterAnimator.SetAnimatorState("Air.Hard Landing");
            }

            Modules.SetGameOver(true);
            stopMove = true;
        }
    }
}
