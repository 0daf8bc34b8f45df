using UnityEngine;

public class LockAxis : MonoBehaviour
{
    public bool LockX = true;
    public bool LockY;
    public bool LockZ;
    /// <summary>
    /// Every frame this zeroes the flagged world-position axes, overriding any earlier move.
    /// </summary>
    private void Update()
    {
        var a = transform.position;

        if (LockX)
        {
            a.x = 0;
        }

        if (LockY)
        {
            a.y = 0;
        }

        if (LockZ)
        {
            a.z = 0;
        }

        transform.position = a;
    }
}
