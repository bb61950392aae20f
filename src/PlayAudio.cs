/*
 * Relays three animation-event callbacks to sound methods on the shared Modules.gameManager, which
 * must be assigned before any of them fire.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    // Called with animation
    private void PlayAudioPopup()
    {
        Modules.gameManager.PlayAudioPopUp();
    }

    private void PlayAudioOpenChest()
    {
        Modules.gameManager.PlayAudioOpenChest();
    }

    private void PlayAudioSpinGear()
    {
        Modules.gameManager.PlayAudioSpinGear();
    }
}
