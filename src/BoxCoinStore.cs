/*
 * Closes the coin store panel by playing its hide animation; CallStart does nothing.
 */
using UnityEngine;

public class BoxCoinStore : MonoBehaviour
{
    public void CallStart()
    {
    }

    public void ButClose()
    {
        transform.GetComponent<Animator>().Play("BoxHide");
    }
}
