/*
 * Holds a character's id, icon, model and cost, and forwards jump and climb sound requests to
 * Modules.gameManager.
 */
using UnityEngine;

public class Characters : MonoBehaviour {
    public int id;

    public Sprite icon;

    public GameObject model;

    public int cost = 1000;

    private void PlayAudioJump()
    {
        Modules.gameManager.PlayAudioJump();
    }

    private void PlayAudioClimb()
    {
        Modules.gameManager.PlayAudioClimb();
    }
}
