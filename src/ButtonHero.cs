/*
 * A click sends an UpdateSelected message carrying idHero to objSend; both fields are hidden from
 * the Inspector.
 */
using UnityEngine;

public class ButtonHero : MonoBehaviour {
    [HideInInspector]
    public int idHero;

    [HideInInspector]
    public GameObject objSend;

    public void ButHeroClick()
    {
        objSend.SendMessage("UpdateSelected", idHero);
    }
}
