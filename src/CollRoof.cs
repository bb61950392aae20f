/*
 * On the first collision while controls are unlocked, locks controls and steers the input toward
 * myChest. It then fires a failure haptic, plays the camera rise animation, turns on roof audio,
 * hides the level text and plays the clear and first-step sounds.
 */
using UnityEngine;

using MoreMountains.NiceVibrations;

public class CollRoof : MonoBehaviour {
    public GameObject myChest;

    void OnCollisionEnter(Collision collision)
    {
        if (Modules.lockControll)
        {
            return;
        }

        // Locking before anything else makes later collisions return at the check above, so the
        // sequence runs once.
        Modules.lockControll = true;

        if (Modules.inputManager != null)
        {
            int xValue = -1;
            int yValue = -1;
            // xValue and yValue take the sign of the chest's offset from the hero on x and z.
            if(myChest.transform.position.x - Modules.myHeroNow.transform.position.x > 0)
            {
                xValue = 1;
            }

            if (myChest.transform.position.z - Modules.myHeroNow.transform.position.z > 0)
            {
                yValue = 1;
            }

            float distanceX = Mathf.Abs(myChest.transform.position.x - Modules.myHeroNow.transform.position.x);

            float distanceZ = Mathf.Abs(myChest.transform.position.z - Modules.myHeroNow.transform.position.z);

            // The direction is scaled so the larger axis is ±1. For example, a chest 4 away on x
            // and 2 on z gives (1, 0.5).
            Vector2 newVector = new Vector2(xValue, distanceZ / distanceX * yValue);

            if (distanceZ > distanceX)
            {
                // When z is larger, the roles swap: 2 on x and 4 on z gives (0.5, 1).
                newVector = new Vector2(distanceX / distanceZ * xValue, yValue);
            }

            Modules.inputManager.Move = newVector;
        }

        MMVibrationManager.Haptic(HapticTypes.Failure, false);

        Modules.gameManager.containCamera.GetComponent<Animator>().Play("ContainCameraToHigh",0,0);

        Modules.gameManager.ActiveAudioRoof(true);

        Modules.gameManager.SetShowHideLevelText(false);

        Modules.gameManager.PlayAudioClearLevel();

        Modules.gameManager.PlayAudioFirstStep();
    }
}
