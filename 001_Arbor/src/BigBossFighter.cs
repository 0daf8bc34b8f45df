/*
 * Runs one side of a boss duel, player or opponent: HP shown on an energy bar, a cooldown shown on
 * a stamina bar, animation triggers for weak attack, strong attack and defend, and hit reactions.
 * CommandInput is refused until the cooldown has run out, then restarts it and tints the skin by
 * command. AttackCheck hands the outcome to BigBossFighterManager, and GetDamage tells it when HP
 * reaches zero.
 */
using UnityEngine;
using DG.Tweening;

public class BigBossFighter : UpdateFromEx
{
    [SerializeField]
    public int MaxHP = 100;
    [SerializeField]
    float coolTime = 5;
    float coolTimeLeft;

    [SerializeField]
    bool isPlayer;

    /// <summary>
    /// Defending is judged only by whether the shield object is active, so it stays true during
    /// ShiedOff's shrink until the tween completes.
    /// </summary>
    public bool IsDefending => shield.activeSelf;





    public int HP;

    [SerializeField]
    ParticleSystem shieldHitEffect;
    [SerializeField]
    ParticleSystem hitEffect;
    [SerializeField]
    GameObject[] Trails;
    [SerializeField]
    GameObject shield;
    [SerializeField]
    GameObject shieldBreakOriginal;
    [SerializeField]
    float shieldFadeDuration;
    [SerializeField]
    Ease shieldFadeEase;
    Vector3 shieldOriginalScale;
    Tween shieldTween;


    [SerializeField]
    Animator animator;
    AnimatorClipInfo clipInfo;

    [SerializeField]
    EnergyBar energyBar;

    [SerializeField]
    EnergyBar staminaBar;
    [SerializeField]
    float shakeDuration;
    [SerializeField]
    float shakeStrength;
    [SerializeField]
    int shakeVibrato;
    Vector2 staminaBarOriginalPosition;

    [SerializeField]
    SkinnedMeshRenderer skin;

    [SerializeField]
    float colorChangeDuration;

    [SerializeField]
    Color blue;

    Tween tween;


    void Start()
    {
        SetHP(MaxHP);
        energyBar.valueMax = MaxHP;
        EffectsOff();
        shieldOriginalScale = shield.transform.localScale;
        coolTimeLeft = coolTime;
        if (!isPlayer) animator.speed = 0.9f;

        // Reading skin.material gives this renderer its own material copy, so tints here and in
        // SkinColorChange don't touch other renderers sharing it.
        if (skin)
            skin.material.EnableKeyword("_EMISSION");

        staminaBarOriginalPosition = staminaBar.transform.localPosition;
    }

    public override void UpdateMe()
    {
        coolTimeLeft -= Time.deltaTime;
        // Cooldown fill in percent: with coolTime 5 and 2 seconds left, (5 - 2) / 5 * 100 = 60.
        staminaBar.valueCurrent = (int)((coolTime - coolTimeLeft) / coolTime * 100);
    }

    public void SetHP(int hp)
    {
        HP = hp;
        energyBar.valueCurrent = hp;
    }

    void EffectsOff()
    {
        ShiedOff();
        TrailOff(0);
        TrailOff(1);
    }

    public string CurrentClipName()
    {
        clipInfo = animator.GetCurrentAnimatorClipInfo(0)[0];
        Debug.Log("AnimationClip名 : " + clipInfo.clip.name);
        return clipInfo.clip.name;
    }

    public bool CommandInput(BossCommandType command)
    {
        if (coolTimeLeft > 0)
        {
            // While cooling down, the stamina bar is shaken sideways and put back at its saved
            // position afterwards, and the command is dropped.
            staminaBar.transform.DOPunchPosition(shakeStrength * new Vector3(1, 0, 0), shakeDuration, shakeVibrato).OnComplete(() =>
            {
                staminaBar.transform.localPosition = staminaBarOriginalPosition;
            });
            return false;
        }
        coolTimeLeft = coolTime;

        // Clearing all three triggers first keeps one left over from an earlier command from
        // firing after this one.
        ResetAttackTriggers();
        switch (command)
        {
            case BossCommandType.AttackWeek:
                animator.SetTrigger("AttackWeek");
                SkinColorChange(Color.green);
                break;

            case BossCommandType.AttackStrong:
                animator.SetTrigger("AttackStrong");
                SkinColorChange(Color.red);
                break;

            case BossCommandType.Defend:
                animator.SetTrigger("Defend");
                SkinColorChange(blue);
                break;
        }
        return true;
        
    }

    public void ResetAttackTriggers()
    {
        animator.ResetTrigger("AttackWeek");
        animator.ResetTrigger("AttackStrong");
        animator.ResetTrigger("Defend");
    }

    public void ShiedOn()
    {
        // A shrink still running from ShiedOff would hide the raised shield.
        if (shieldTween != null)
            shieldTween.Kill();
        shield.SetActive(true);
        shield.transform.localScale = shieldOriginalScale;
    }

    public void ShiedOff()
    {
        // The shield shrinks to zero over shieldFadeDuration and is deactivated only when the
        // tween completes; the handle is kept so a later ShiedOn can cancel it.
        shieldTween = shield.transform.DOScale(0,shieldFadeDuration).SetEase(shieldFadeEase).OnComplete(() =>
        {
            shield.SetActive(false);
        });
    }

    public void TrailOn(int index)
    {
        Trails[index].SetActive(true);
    }

    public void TrailOff(int index)
    {
        Trails[index].SetActive(false);
    }

    /// <summary>
    /// Takes an int, 1 meaning strong and any other value weak, and passes the side and strength to
    /// the manager.
    /// </summary>
    public void AttackCheck(int isStrong)
    {
        print("isP : " + isPlayer + "  isS : " + (isStrong == 1));
        BigBossFighterManager.Instance.AttackCheck(isPlayer, isStrong == 1);
    }

    public void Hit(bool isCounter)
    {
        animator.SetTrigger("D_Hit");
        SkinColorChange(Color.white);
        energyBar.transform.DOPunchPosition(shakeStrength * new Vector3(1, 0, 0), shakeDuration, shakeVibrato);
        // A raised shield is broken with an exploding copy; a counter plays a different sound and
        // no hit effect; every branch deals 10 damage.
        if (IsDefending)
        {
            BreakShield();
            GetDamage(10);
            hitEffect.Play();
            SoundManager.PlaySound(33,1);
        }
        else if (isCounter)
        {
            SoundManager.PlaySound(34, 1);
            GetDamage(10);
        }
        else
        {
            hitEffect.Play();
            SoundManager.PlaySound(33, 1);
            GetDamage(10);
        }
        // The shield is hidden at once, then EffectsOff also starts the shrink tween and turns off
        // both trails.
        shield.SetActive(false);
        EffectsOff();
    }

    public void ShieldHit()
    {
        shieldHitEffect.Play();
    }

    void BreakShield()
    {
        // A copy of shieldBreakOriginal at the shield's position is the object blown apart,
        // leaving the shield object itself intact.
        var explo = Instantiate(shieldBreakOriginal, shield.transform.position, Quaternion.identity);
        explo.SetActive(true);
        Exploder.Utils.ExploderSingleton.Instance.ExplodeObject(explo);
    }

    void GetDamage(int damage)
    {
        Vibrate(1, 1, 0.2f);
        SetHP(HP - damage);
        print("HP : " + HP + "  isPlayer : " + isPlayer);
        // At zero or below the manager is told this side lost; the player plays Died, the opponent
        // Dance.
        if (HP <= 0)
        {
            BigBossFighterManager.Instance.Lose(isPlayer);
            if (isPlayer)
                animator.SetTrigger("Died");
            else
                animator.SetTrigger("Dance");
        }
    }

    public void SkinColorChange(Color color)
    {
        if (skin)
            skin.material.DOColor(color, colorChangeDuration);
    }

    public void GameSet()
    {
        EffectsOff();
    }

    public void SoundWeekAttack()
    {
        SoundManager.PlaySound(29,1);
    }

    public void SoundStrongAttack()
    {
        SoundManager.PlaySound(32, 1);
    }

    public void SoundDefend()
    {
        SoundManager.PlaySound(30, 1);
    }


    public void SoundDog(int index)
    {
        if (isPlayer)
        {
            BigBossFighterManager.Instance.PlaySoundDog(index);
        }
    }

    public void Vibrate(float leftIntensity, float rightIntensity,float time)
    {
        // The settings flag gates both overloads; the timed one starts a delayed stop and kills
        // any earlier one, so a second hit within 0.2 seconds extends the rumble instead of being
        // cut short by the older timer.
        if (!SettingsManager.DSettings.Vibration) return;
        Vibrate(leftIntensity, rightIntensity);
        if(tween != null)
            tween.Kill();
        tween = DOVirtual.DelayedCall(time, () => {
            Vibrate(0, 0);
        });
    }

    public void Vibrate(float leftIntensity,float rightIntensity)
    {
        if (!SettingsManager.DSettings.Vibration) return;
        InControl.InputManager.ActiveDevice.Vibrate(leftIntensity, rightIntensity);
    }
}
