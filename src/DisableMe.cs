/*
 * A public method that deactivates this component's own GameObject when called.
 */
using UnityEngine;

public class DisableMe : MonoBehaviour {
    public void DisableAuto()
    {
        gameObject.SetActive(false);
    }
}
