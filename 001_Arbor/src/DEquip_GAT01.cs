/*
 * Gun that spins both barrels by the rotate vector on each shot, then fires as a normal gun.
 */
using UnityEngine;

public class DEquip_GAT01 : DEquip_Gun
{
    [SerializeField]
    Transform Barrel_R;
    [SerializeField]
    Transform Barrel_L;

    [SerializeField]
    Vector3 rotate;

    public override void Fire()
    {
       Barrel_R.Rotate(rotate);
       Barrel_L.Rotate(rotate);

        base.Fire();
    }

}
