/*
 * Each late-update hook sets this object's local X Euler angle to zero.
 */
using UnityEngine;

public class BodyFix : UpdateFromEx {

    public override void LateUpdateMe()
    {
        transform.SetLocalEulerAngleX(0);
    }
}
