/*
 * Data for one floor: its id, ledge container, height (8 by default), and lists of building and
 * glass Renderers.
 */
using UnityEngine;

using System.Collections.Generic;

public class Floors : MonoBehaviour {
    public int id;

    public GameObject containLedge;

    public float height = 8;

    public List<Renderer> matBuilding;

    public List<Renderer> matGlass;
}
