/*
 * A missile that leaves its pod on Fire, steers toward the target collider's bounds centre each
 * update and flies forward at a fixed speed. Coming within hitDistance deals the deer's damage
 * through ProjectileManager. A hit, or lifeTime running out, puts the missile back under the pod
 * at its stored local pose, ready to fire again.
 */
using UnityEngine;

/// <summary>
/// ロケットポッドのミサイル。Fire で狙った相手を追って飛び、当たったらダメージを与えてポッドに戻る。
/// </summary>
public class HomingMissile : UpdateFromEx
{
    [SerializeField] DAttackType dAttackType;
    [SerializeField] float speed = 40f;
    /// <summary>
    /// 向きを変える速さ（大きいほど急に曲がる）。
    /// </summary>
    [SerializeField] float turnSpeed = 20f;
    [SerializeField] float lifeTime = 5f;
    /// <summary>
    /// 相手の中心にこれより近づいたら当たり。
    /// </summary>
    [SerializeField] float hitDistance = 1f;

    Collider target;
    bool isFlying;
    float firedTime;

    // ポッドに付いていた時の位置
    Transform pod;
    Vector3 podLocalPosition;
    Quaternion podLocalRotation;

    public void Fire(Collider value)
    {
        // The pod pose is recorded only when the missile is not flying, so firing again mid-flight
        // keeps the original slot instead of recording a mid-air position.
        if (!isFlying)
        {
            pod = transform.parent;
            podLocalPosition = transform.localPosition;
            podLocalRotation = transform.localRotation;
        }

        target = value;
        firedTime = Time.time;
        isFlying = true;
        transform.parent = null;
    }

    public override void UpdateMe()
    {
        if (!isFlying) return;

        // 相手が壊れたらまっすぐ飛んで、時間切れで戻る
        if (target)
        {
            Vector3 toTarget = target.bounds.center - transform.position;
            if (toTarget.magnitude <= hitDistance)
            {
                Hit();
                return;
            }
            Quaternion look = Quaternion.LookRotation(toTarget);
            // Slerp moves turnSpeed times frame time of the way: at 20 and 0.02 s, that is 40% of
            // the remaining angle each frame. Values above 1 are clamped, so the missile snaps to
            // face the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, look, turnSpeed * Time.deltaTime);
        }

        transform.position += transform.forward * speed * Time.deltaTime;

        // For example, fired at 10 s with lifeTime 5, the missile returns on the first update
        // after 15 s if it has hit nothing.
        if (Time.time - firedTime > lifeTime)
        {
            ReturnToPod();
        }
    }

    void Hit()
    {
        ProjectileData projectileData = new ProjectileData();
        projectileData.DAttackType = dAttackType;
        projectileData.IsDeersAttack = true;

        HitData hitData = new HitData()
        {
            collider = target,
            result = true,
            gameObject = target.gameObject,
            position = transform.position,
            direction = -transform.forward
        };

        ProjectileManager.ProjectileDamage(projectileData, hitData);
        ReturnToPod();
    }

    void ReturnToPod()
    {
        isFlying = false;
        target = null;
        transform.parent = pod;
        transform.localPosition = podLocalPosition;
        transform.localRotation = podLocalRotation;
    }
}
