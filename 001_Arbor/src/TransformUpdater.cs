/*
 * Snaps this object's world position to the target's each UpdateMe, leaving its rotation alone.
 */
using UnityEngine;

public class TransformUpdater : UpdateFromEx
{
    [SerializeField] Transform target;

    public override void UpdateMe()
    {
        transform.position = target.position;
    }
}
