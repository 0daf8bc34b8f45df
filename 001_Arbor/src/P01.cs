/*
 * A projectile that moves only during its first 0.1 seconds after Initialize, holds still until
 * one second has passed, then keeps moving.
 */
using UnityEngine;

public class P01 : Projectile
{
    // 射撃し始めした瞬間に極小のレイを出して生存させている
    // 発射後移動させないと衝突しない

    float stopTime = 0.1f;
    float waitTime = 1f;
    float firedTime = 0;

    public override void Initialize(ProjectileData aProjectileData)
    {
        firedTime = Time.time;
        base.Initialize(aProjectileData);
    }
    public override void UpdateMe()
    {
        float time = Time.time - firedTime;
        // At 0.5 seconds elapsed neither test holds, so the base update is skipped. At exactly 1.0
        // it is still skipped, because the test is strict.
        if(time<stopTime || time > waitTime)
        {
            base.UpdateMe();
        }
    }
}
