/*
 * A click sends PlayGame with this level to objSend, which BoxLevelList sets to itself.
 */
using UnityEngine;

public class ButtonLevel : MonoBehaviour {
    [HideInInspector]
    public int level;

    [HideInInspector]
    public GameObject objSend;

    public void ButLevelClick()
    {
        objSend.SendMessage("PlayGame", level);
    }
}
