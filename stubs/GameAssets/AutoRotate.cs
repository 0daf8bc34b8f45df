// Stand-in for the AutoRotate utility component (spins its object; the scripts that use it import
// MoreMountains.Tools): plain, keeps values.
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    /// <summary>Degrees per second around each axis.</summary>
    public Vector3 RotationSpeed;

    public bool IsStopping { get; private set; }
    public float StopTime { get; private set; }

    // The spin is rendering only: the requested slow-down is recorded.
    public void DoStop(float stopTime)
    {
        IsStopping = true;
        StopTime = stopTime;
    }
}
