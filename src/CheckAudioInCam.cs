/*
 * Plays myAudio only while myRenderer is visible and play is active. It stops the sound on game
 * over or while controls are locked.
 */
using UnityEngine;

public class CheckAudioInCam : MonoBehaviour {
    public AudioSource myAudio;

    public Renderer myRenderer;

	void Update () {
        if(myAudio == null)
        {
            return;
        }

	    // This check comes before the visibility test, so a locked or ended game silences the
	    // sound even when the object is on screen.
	    if(Modules.gameOver || Modules.lockControll)
        {
            if(myAudio.isPlaying)
            {
                myAudio.Stop();
            }
            return;
        }

        // Renderer.isVisible is true if any camera renders it, including the Scene view in the
        // editor.
        if (myRenderer.isVisible)
        {
            if(!myAudio.isPlaying)
            {
                myAudio.Play();
            }
        }
        else
        {
            if(myAudio.isPlaying)
            {
                myAudio.Stop();
            }
        }
	}
}
