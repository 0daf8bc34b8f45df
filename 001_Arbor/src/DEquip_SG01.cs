/*
 * Shotgun that adds bulletCount pellets scattered around the aim point after the normal single
 * shot.
 */
using UnityEngine;

public class DEquip_SG01 : DEquip_Gun
{
    [SerializeField]
    int bulletCount = 5;
    [SerializeField]
    float random = 5f;

    public override void Fire()
    {
        base.Fire();
        Vector3 firePosition = transform.position;

        Vector3 endPosition = RayCTRL.toTra.position;

        if (RayCTRL.IsStickable())
        {
            endPosition = RayCTRL.StickPosition();
        }

        // With the defaults, each shot adds six projectiles in all: one from base.Fire at the
        // muzzle and five pellets from the gun's own position.
        for (int i = 0; i < bulletCount; i++)
        {

            // Each pellet strays up to random per axis from the aim point.
            Vector3 pelletEnd = endPosition;
            pelletEnd.x += Random.Range(-random, random);
            pelletEnd.y += Random.Range(-random, random);
            pelletEnd.z += Random.Range(-random, random);

            ProjectileManager.AddProjectile(DAttackType, gunType, firePosition, pelletEnd);
        }
    }
}
