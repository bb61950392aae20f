/*
 * An empty component whose only effect is to require a Canvas on its object.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class CanvasHelper : MonoBehaviour {
}
