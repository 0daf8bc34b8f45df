/*
 * Routes hits between the deer player and enemies or destructible objects.
 * DamageFromDeer(Collider, ...) looks up the attack data by DAttackType and first lets the DLC and
 * skin head-changing attacks take over. Otherwise it applies damage through the Transform
 * overload, which tries an ObjectHasHealthBar before an EnemyHitBox. After a damaging ragdoll
 * attack it wakes any vehicle rigidbody and knocks the target away, then plays the effect and
 * shakes the camera. DamageFromEnemy handles the other direction by hitting the deer's DHitbox.
 * Every BlowOff overload ends in one impulse force plus torque on a Rigidbody.
 */
using UnityEngine;

public static class DamageManager
{
    public static bool DamageFromDeer(Collider other, DAttackType dAttackType, Vector3 hitPosition = new Vector3())
    {
        // Trigger colliders never take damage.
        if(other.isTrigger)
        {
            return false;
        }

        // DAttackType is used as an index into AttackList, so that list must follow the enum's
        // order.
        var atInfo = ScriptableObjectManager.DeerAttackData.AttackList[(int)dAttackType];

        // A zero vector, which is also the default argument, means no hit point was given, so the
        // point on the collider's bounds closest to the deer is used instead. A real hit exactly
        // at the world origin is treated the same way.
        if(hitPosition == Vector3.zero)
        {
            hitPosition = other.ClosestPointOnBounds(DeeeerManager.DPosition);
        }

        // The knockback direction runs from the deer to the hit point and is not normalised, so
        // its length scales the push in BlowOff.
        var dir = hitPosition - DeeeerManager.DPosition;

        // A head-changing hit replaces normal damage: the effect plays, but no damage, knockback
        // or camera shake follows.
        if(DLCAttckCheck(dAttackType, other))
        {
            EffectManager.EffectPlay(atInfo.effectType, hitPosition);
            return true;
        }
        

        // When the target takes no damage, the method stops here with no effect, knockback or
        // shake.
        if(!DamageFromDeer(other.transform, atInfo.Damage, atInfo.DamageInterval, atInfo.activateRagdoll))
        {
            return false;
        }

        if(atInfo.activateRagdoll)
        {
            VehicleActivateRigidbody(other.transform);
            BlowOff(other.transform, dir);
        }

        EffectManager.EffectPlay(atInfo.effectType, hitPosition);

        DeeeerManager.Instance.CameraShakeScript.Shake();

        return true;
    }

    public static bool DamageFromDeer(Transform target, float damage, float damageInterval, bool activateRagdoll)
    {
        // At max power, every attack's damage is replaced with a flat 1,000,000.
        if (DeeeerManager.Instance.IsMaxPower)
        {
            damage = 1000000f;
        }

        var oHB = target.GetComponent<ObjectHasHealthBar>();

        // A health-bar object with HP left takes precedence. One with no HP left falls through to
        // the EnemyHitBox check.
        if (oHB && oHB.HP > 0)
        {
            if (oHB.GetDamage(damage, damageInterval))
            {
                return true;
            }

            return false;
        }

        var ehb = target.GetComponent<EnemyHitBox>();

        if (ehb)
        {
            if (ehb.EnemyControllerScript == null)
            {
                Debug.Log("ECSない！！ + " + target.gameObject.name);

                return false;
            }

            // Dead or grabbed enemies take no damage, and the method returns false.
            if (ehb.EnemyControllerScript.HP > 0 && !ehb.EnemyControllerScript.Grabbed)
            {
                return ehb.GetDamage(damage, damageInterval, activateRagdoll);
            }
        }

        return false;
    }


    public static void VehicleActivateRigidbody(Transform target)
    {
        var vc = target.GetComponent<VehicleChanger>();
        if(vc)
        {
            vc.ActivateRigidbody(false);
        }
    }

    public static void BlowOff(Transform target, Vector3 direction)
    {
        if(!target.TryGetComponent<Rigidbody>(out var rig))
        {
            return;
        }

        // This overload always uses the small constant force.
        float power = ScriptableObjectManager.Constant.FORCE_SMALL;
        BlowOff(rig, direction, power);

    }

    public static void BlowOff(HitData aHitData, float force)
    {
        if (!aHitData.gameObject.TryGetComponent<Rigidbody>(out var rig))
        {
            return;
        }

        // HitData.direction is reversed to get the push direction.
        var dir = -aHitData.direction;

        BlowOff(rig, dir, force);
    }

    public static void BlowOff(Vector3 dir, float force)
    {
        // Pushes the deer itself through its puppet pelvis rigidbody.
        BlowOff(DeeeerManager.Instance.DeeeerPuppetPelvisRigidbody, dir, force);
    }

    public static void BlowOff(Rigidbody rig, Vector3 dir, float force)
    {
        rig.AddForce(force * dir, ForceMode.Impulse);
        // Torque is applied about the (1,1,1) axis, scaled by the same force, so a pushed body
        // also spins.
        rig.AddTorque(force * Vector3.one, ForceMode.Impulse);
    }
    

    public static bool DamageFromEnemy(Collider collider, EnemyAttack eAttack, Vector3 from)
    {
        // ダメージなし状態はダメージを受けない
        if (DeeeerManager.Instance.IsNoDamage) return false;

        var hitbox = collider.transform.GetComponent<DHitbox>();

        if (!hitbox)
        {
            return false;
        }

        bool damaged = hitbox.GetDamage(eAttack.Damage, eAttack.DamageInterval, eAttack.activateRagdoll);

        if(!damaged)
        {
            return false;
        }

        // The reaction and effect run only after damage was actually applied.
        hitbox.GetDamageReaction(collider, from);

        // The effect appears at the point on the hit collider's bounds closest to the attacker's
        // position.
        Vector3 point = collider.ClosestPointOnBounds(from);
        EffectManager.EffectPlay(eAttack.effectType, point);

        return true;
    }

    private static bool DLCAttckCheck(DAttackType dAttackType, Collider other)
    {
        // The golden gun enlarges the head (index 0) whatever the current skin.
        if (dAttackType == DAttackType.DLC_GoldenGun)
        {
            return HeadChange(other, 0);
        }

        if (DeeeerManager.CurrentSkin == SkinType.Giraffe)
        {
            // With the Giraffe skin, punches, foot attacks and the tackle lengthen the head (index
            // 1) instead of dealing damage.
            if (dAttackType == DAttackType.PunchRuch || dAttackType == DAttackType.PunchFinish || dAttackType == DAttackType.Foot || dAttackType == DAttackType.Human_Tackle)
            {
                return HeadChange(other, 1);
            }
        }

        return false;
    }


    /// <summary>
    /// Returns true only for an ungrabbed male or female civilian whose enemy object has a
    /// HeadScaleChanger. Index 0 scales the head, 1 lengthens it and 2 lengthens the chest; any
    /// other index changes nothing but still returns true.
    /// </summary>
    private static bool HeadChange(Collider other, int index)
    {
        var ehb = other.GetComponent<EnemyHitBox>();

        if (ehb)
        {
            if (ehb.EnemyControllerScript == null)
            {
                return false;
            }

            if (ehb.EnemyControllerScript.Grabbed)
            {
                return false;
            }

            if (ehb.EnemyControllerScript.enemyType != EnemyType.CivilMale && ehb.EnemyControllerScript.enemyType != EnemyType.CivilFemale)
            {
                return false;
            }

            var headChangerr = ehb.EnemyControllerScript.GetComponent<HeadScaleChanger>();
            if (headChangerr)
            {
                if(index == 0)
                {
                    headChangerr.ScalePlus();
                }
                else if(index == 1)
                {
                    headChangerr.LongPlus_Head();
                }
                else if(index == 2)
                {
                    headChangerr.LongPlus_Chest();
                }

                return true;
            }
        }

        return false;
    }
}
