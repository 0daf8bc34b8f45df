/*
 * Each method copies the vector, changes one component and writes it back, because Transform hands
 * out copies that cannot be edited in place.
 */
using UnityEngine;

/// <summary>
/// Sets one axis of a transform's position or rotation, keeping the other two.
/// </summary>
public static class TransformAxisExtensions
{
    /// <summary>
    /// World space: under a rotated or scaled parent, this changes more than one local coordinate.
    /// </summary>
    public static void SetPositionX(this Transform t, float x)
    {
        Vector3 p = t.position;
        p.x = x;
        t.position = p;
    }

    public static void SetPositionY(this Transform t, float y)
    {
        Vector3 p = t.position;
        p.y = y;
        t.position = p;
    }

    public static void SetLocalPositionY(this Transform t, float y)
    {
        Vector3 p = t.localPosition;
        p.y = y;
        t.localPosition = p;
    }

    /// <summary>
    /// The kept axes come from Unity's reading of the current rotation, which returns angles in 0
    /// to 360, so -30 reads back as 330.
    /// </summary>
    public static void SetEulerAngleX(this Transform t, float x)
    {
        Vector3 e = t.eulerAngles;
        e.x = x;
        t.eulerAngles = e;
    }

    public static void SetEulerAngleZ(this Transform t, float z)
    {
        Vector3 e = t.eulerAngles;
        e.z = z;
        t.eulerAngles = e;
    }

    public static void SetLocalEulerAngleX(this Transform t, float x)
    {
        Vector3 e = t.localEulerAngles;
        e.x = x;
        t.localEulerAngles = e;
    }

    public static void SetLocalEulerAngleZ(this Transform t, float z)
    {
        Vector3 e = t.localEulerAngles;
        e.z = z;
        t.localEulerAngles = e;
    }
}
