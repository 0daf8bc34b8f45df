/*
 * Transform helpers that put a transform back to the identity pose, optionally after reparenting
 * it.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static void Reset(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = new Vector3(1, 1, 1);
    }

    public static void ResetToParent(this Transform t, GameObject aParent)
    {
        // Assigning parent keeps the world pose, so the local values below then snap the transform
        // onto the parent.
        t.parent = aParent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = new Vector3(1, 1, 1);
    }

    public static void ResetExcludeScale(this Transform t)
    {
        // Unlike the other helpers, this zeroes the world position rather than the local one, and
        // leaves scale as it is.
        t.position = Vector3.zero;
        t.localRotation = Quaternion.identity;
    }
}
