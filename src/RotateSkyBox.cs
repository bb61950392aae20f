/*
 * Each frame sets the material's _Rotation to elapsed time times speed, an absolute value rather
 * than an increment.
 */
using UnityEngine;

public class RotateSkyBox : MonoBehaviour
{
    public Material myMatSky;
    public float speed = 1f;

    void Update()
    {
        myMatSky.SetFloat("_Rotation", Time.time * speed);
    }
}
