/*
 * Holds a list of building Renderers, matBuilding, assigned in the Inspector.
 */
using UnityEngine;

using System.Collections.Generic;

public class FirstFloor : MonoBehaviour {
    public List<Renderer> matBuilding;
}
