using UnityEngine;

/// <summary>
/// Shotgun: after a normal base shot, adds bulletCount spread pellets.
/// </summary>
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

        for (int i = 0; i < bulletCount; i++)
        {

            // Offsets accumulate across pellets, so later pellets drift further; 5 pellets at 5
            // can stray up to 25 per axis.
            endPosition.x += Random.Range(-random, random);
            endPosition.y += Random.Range(-random, random);
            endPosition.z += Random.Range(-random, random);

            ProjectileManager.AddProjectile(DAttackType, gunType, firePosition, endPosition);
        }
    }
}
