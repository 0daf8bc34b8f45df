/*
 * Silences the background music when no police enemy has entered this trigger for waitTime
 * seconds, and restores the music when one enters. A BGM change also restarts the countdown.
 * canFadeBGM lets the silencing run only once per countdown.
 */
using UnityEngine;

public class DEnemyChecker : UpdateFromEx
{
    [SerializeField]
    private float waitTime;
    private float lastEnemyInTime;
    private float finishBGMTime = 60f;
    private bool canFadeBGM = true;
    /// <summary>
    /// Example: waitTime 30, a last entry at t = 100 and now t = 120 leave 10 seconds. The value
    /// goes negative once the time runs out.
    /// </summary>
    public float RemainTime => waitTime - (Time.time - lastEnemyInTime);

    public override void OnEnable()
    {
        base.OnEnable();
        lastEnemyInTime = Time.time;
        // It subscribes only if the BGM manager exists when this component is enabled.
        if (BGMManager.Instance)
        {
            BGMManager.Instance.BGMChanged += BGMChanged;
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();

        if (BGMManager.Instance)
        {
            BGMManager.Instance.BGMChanged -= BGMChanged;
        }
    }

    private void BGMChanged()
    {
        lastEnemyInTime = Time.time;
        canFadeBGM = true;
    }

    public override void UpdateMe()
    {
        // At disaster level A the music is never silenced here.
        if (ThrillManager.Instance.CurrentDisasterLV == DisasterLevel.A)
        {
            return;
        }

        if (RemainTime <= 0 && canFadeBGM)
        {
            canFadeBGM = false;
            BGMManager.Instance.ChangeBGMVolume_Silent();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders on the EnemyHitCollider layer that have an EnemyHitBox linked to a police
        // enemy count.
        if (LayerMask.LayerToName(other.gameObject.layer) == "EnemyHitCollider")
        {
            EnemyHitBox _hitbox = other.GetComponent<EnemyHitBox>();
            if (!_hitbox || !_hitbox.EnemyControllerScript) { return; }
            if (!EnemyManager.IsPolice(_hitbox.EnemyControllerScript.enemyType))
            {
                return;
            }
            EnemyIn();
        }
    }

    public void EnemyIn()
    {
        lastEnemyInTime = Time.time;
        canFadeBGM = true;
        BGMManager.Instance.ChangeBGMVolume_Original();
    }
}
