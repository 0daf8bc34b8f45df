/*
 * Player hurtbox that takes damage for the deer, reparented between a Normal anchor and a Human
 * anchor. GetDamage filters by invincibility and skin, then lowers HP through the status script
 * and starts a short real-time invincibility window. It can also blow the body off, and it plays a
 * random voice. The three-argument overload adds a minimum interval between hits.
 * GetDamageReaction turns the hit direction into a signed sector index for the Normal animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class DHitbox : UpdateFromEx
{
    [SerializeField] Transform HitboxPoint_Normal;
    [SerializeField] Transform HitboxPoint_Human;
    [SerializeField] float m_MoveSpeed = 0.01f;
    public float HP = 100;
    public bool IsInvincible = false;
    [SerializeField] float invincibleTime = 0.5f;
    [SerializeField] DBlowOff blowOff;
    [SerializeField] AudioClip[] voices;
    float lastDamagedTime;

    void Awake()
    {
        order = 4;
    }



    void Start()
    {
        SetHitBoxPoint(HitboxPoint_Normal);
    }

    public void SetHitBoxPoint(Transform t)
    {
        // Snaps to the anchor with zero offset, the anchor's rotation and unit local scale, so the
        // hitbox follows the anchor's pose.
        transform.parent = t;
        transform.rotation = t.rotation;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    public void SetHitBoxPoint_Normal()
    {
        SetHitBoxPoint(HitboxPoint_Normal);

    }

    public void SetHitBoxPoint_Human()
    {
        SetHitBoxPoint(HitboxPoint_Human);
    }

    public bool GetDamage(float damage ,bool activateRagdoll)
    {
        if (IsInvincible)
        {
            return false;
        }
        // A Bear in the Human state ignores damage entirely.
        if (DeeeerManager.CurrentSkin == SkinType.Bear && DeeeerManager.CurrentSTATEValue == DSTATE.Human)
        {
            return false;
        }

        // The You skin dies on any hit that gets past invincibility, whatever the damage.
        if (DeeeerManager.CurrentSkin == SkinType.You)
        {
            DeeeerManager.Instance.DStatusScript.KillDeer();
            return true;
        }

        DeeeerManager.Instance.DStatusScript.ChangeHP(-damage);
        BeInvincible();
        if (activateRagdoll)
        {
            BlowOff();
        }

        PlayVoice();

        return true;
    }

    public void BlowOff()
    {
        // The blow-off origin is one unit below the hitbox.
        blowOff.BlowOff(transform.position - Vector3.up);
    }

    void PlayVoice()
    {
        int count = voices.Length;
        if (count == 0)
        {
            return;
        }

        var index = Random.Range(0, count);

        SoundManager.PlaySound_OneShot(voices[index]);
    }

    public bool GetDamage(float damage, float damageInterval, bool activateRagdoll)
    {
        if(damageInterval <= 0)
        {
            return GetDamage(damage , activateRagdoll);
        }

        // lastDamagedTime starts at 0, so the first hit passes once Time.time exceeds the
        // interval; the time is stored before the inner call, so a hit refused there still
        // restarts the interval.
        var timeGap = Time.time - lastDamagedTime;

        if (timeGap > damageInterval)
        {
            lastDamagedTime = Time.time;

            return GetDamage(damage , activateRagdoll);
        }

        return false;
    }

    public void GetDamageReaction(Collider collider,Vector3 from)
    {
        var angle = HitAngle(collider, from);

        if(DeeeerManager.StateEquals(DSTATE.Normal))
        {
            var anim = DeeeerManager.Instance.Animator_Normal;

            anim.SetInteger("IDInt", AngleToIndex(angle));
            anim.SetTrigger("Damaged");
        }
        


    }

    float HitAngle(Collider col,Vector3 from)
    {
        // Signed angle between the collider's forward and the point on its bounds nearest the
        // source; with Unity's axes the cross product has negative y for points on the left, so
        // hits from the left come out negative.
        var collisionPoint = col.ClosestPointOnBounds(from) - col.transform.position;
        var cross = Vector3.Cross(col.transform.forward, collisionPoint);
        var angle = Vector3.Angle(col.transform.forward, collisionPoint);
        return angle * (cross.y < 0 ? -1 : 1);
    }

    int AngleToIndex(float angle)
    {
        if(angle >= 0)
        {
            // Maps the signed angle to a 60-degree sector, truncating toward zero: 30 gives 1, 90
            // gives 2, 179 gives 3, -30 gives -1 and -150 gives -3; only exactly 180 or -180 reach
            // 4 or -4.
            return (int)((angle + 60) / 60);
        }
        else
        {
            return (int)((angle - 60) / 60);
        }
    }

    public void BeInvincible()
    {
        StartCoroutine(_BeInvincible());
    }

    public System.Collections.IEnumerator _BeInvincible()
    {
        IsInvincible = true;

        // Real-time wait, so the window lasts invincibleTime seconds even when Time.timeScale is
        // changed.
        yield return new WaitForSecondsRealtime(invincibleTime);

        IsInvincible = false;
    }
}
