/*
 * Each frame, zeroes the chosen world-position axes of this object, pinning it to the origin on
 * them; only X is locked by default.
 */
using UnityEngine;

public class LockAxis : MonoBehaviour
{
    public bool LockX = true;
    public bool LockY;
    public bool LockZ;
    private void Update()
    {
        var position = transform.position;

        if (LockX)
        {
            position.x = 0;
        }

        if (LockY)
        {
            position.y = 0;
        }

        if (LockZ)
        {
            position.z = 0;
        }

        transform.position = position;
    }
}
