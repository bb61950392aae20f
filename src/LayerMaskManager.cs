/*
 * Shared masks: IgnoreOnlyPlayer sets every layer bit except 15, and GroundMasks sets only bit 14.
 */
using UnityEngine;

public static class LayerMaskManager
{
    public static LayerMask IgnoreOnlyPlayer = ~((1 << 15));
    public static LayerMask GroundMasks = 1 << 14;
}
