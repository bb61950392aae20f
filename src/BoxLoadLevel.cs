/*
 * Exposes a single Image reference, myProcess, and holds no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxLoadLevel : MonoBehaviour {
    public Image myProcess;
}
