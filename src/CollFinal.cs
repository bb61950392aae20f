/*
 * A win trigger. It opens myChest, awards the finish bonus, clears the input and freezes the
 * hero's physics. It unlocks the next level when the played level is the highest unlocked one,
 * then shows the win box after one second.
 */
using UnityEngine;

using MoreMountains.NiceVibrations;

public class CollFinal : MonoBehaviour {
    public GameObject myChest;

    void OnTriggerEnter(Collider other)
    {
        myChest.GetComponent<Animator>().Play("ChestOpen");

        Modules.UpdatePlayerCoin(Modules.coinFinishBonus, true, true);

        Modules.gameManager.PlayAudioWin();

        if(Modules.inputManager != null)
        {
            Modules.inputManager.Move = Vector2.zero;
        }

        Rigidbody rb = Modules.myHeroNow.GetComponent<Rigidbody>();
        if(rb != null)
        {
            rb.isKinematic = true;
        }

        // Replaying an earlier level neither unlocks nor saves anything; only the highest unlocked
        // level advances the count.
        if(Modules.levelSelected >= Modules.levelUnlocked)
        {
            Modules.gameManager.PlayAudioHighScore();

            Modules.levelUnlocked++;

            Modules.SaveLevel();
        }

        // The one-second delay lets the chest animation and win sound play before the box appears.
        Invoke("ShowBoxGameWin", 1);

        print("game win");
    }

    private void ShowBoxGameWin()
    {
        Modules.gameManager.ShowBoxGameWin();
    }
}
