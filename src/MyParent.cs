/*
 * Holds one Inspector-assigned GameObject reference, myParent, for other scripts to read.
 */
using UnityEngine;

public class MyParent : MonoBehaviour
{
    public GameObject myParent;
}
