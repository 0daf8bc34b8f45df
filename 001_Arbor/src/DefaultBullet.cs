/*
 * A projectile whose specific initialization step is empty, so only Projectile's shared behaviour
 * applies.
 */
using UnityEngine;

public class DefaultBullet : Projectile
{
    protected override void InitializeSpecific()
    {
    }
}
