/*
 * Human-form controller for the deer that keeps the third-person input and engine off until
 * Activate turns them on with a non-kinematic Rigidbody. Greet and Dance fire human animation
 * triggers after CanAnimCheck, which also moves the state to Human and sets IsPlayingAnim. Attack
 * reads the grab type from DGrabChecker and either sets an attack bool or fires a weapon trigger
 * and sound. The weapon attacks are rate-limited by a cooldown that counts down every update.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class DHuman : UpdateFromEx
{
    ThirdPersonEngineController.tpPlayerInput input;
    ThirdPersonEngineController.ThirdPersonEngine engine;

    float coolTime = 0.8f;
    /// <summary>
    /// Starts equal to coolTime, so the first weapon attack needs 0.8 seconds of updates after
    /// start.
    /// </summary>
    float currentTime = 0.8f;

    Animator _Animator;
    Animator Animator
    {
        get
        {
            if (!_Animator)
            {
                // Unity's null check also catches a destroyed component, so the getter fetches it
                // again in that case.
                _Animator = GetComponent<Animator>();
            }
            return _Animator;
        }
    }
    Rigidbody _Rigidbody;
    public Rigidbody Rigidbody
    {
        get
        {
            if (!_Rigidbody)
            {
                _Rigidbody = GetComponent<Rigidbody>();
            }
            return _Rigidbody;
        }
    }

    public bool IsPlayingAnim;

    void Start()
    {        
        input = GetComponent<ThirdPersonEngineController.tpPlayerInput>();

        if (input)
        {
            input.enabled = false;
        }


        engine = GetComponent<ThirdPersonEngineController.ThirdPersonEngine>();
        if (engine)
        {
            engine.enabled = false;
        }

        var locomotion = GetComponent<ThirdPersonEngineController.Locomotion>();
        if (locomotion)
        {
            engine.OnEnterNewAbility(locomotion);
        }
    }


    public override void UpdateMe()
    {
        currentTime -= Time.deltaTime;
    }

    bool IsCoolTimeFinished()
    {
        if(currentTime <= 0)
        {
            // The cooldown restarts only when an attack is allowed, so with coolTime 0.8 two
            // katana attacks are at least 0.8 seconds apart.
            currentTime = coolTime;
            return true;
        }
        return false;
    }


    public void Activate(bool activate)
    {
        // Kinematic while inactive, so physics does not move the body when input is off.
        Rigidbody.isKinematic = !activate;

        if (input)
        {
            input.enabled = activate;
        }

        if (engine)
        {
            engine.enabled = activate;
        }

    }

    

    public void Greet()
    {
        if(!CanAnimCheck())
        {
            return;
        }

        SkinAnimationManager.SetTriger_Human("Greet");
    }

    public void Dance()
    {
        if (!CanAnimCheck())
        {
            return;
        }

        SkinAnimationManager.SetTriger_Human("Dance");
    }

    public void Attack()
    {
        // Blocked while IsPlayingAnim is set, which CanAnimCheck does for Greet and Dance.
        if (IsPlayingAnim)
        {
            return;
        }

        var grabType = DeeeerManager.Instance.DGrabCheckerScript.CurrentGrabType;

        switch (grabType)
        {
            case GrabType.Other:
                // The unarmed attack sets a bool rather than a trigger and has no cooldown.
                DeeeerManager.Instance.Animator_Human.SetBool("IsAttacking",true);
                break;

            case GrabType.Katana:
                if (IsCoolTimeFinished())
                {
                    SkinAnimationManager.SetTriger_Human("Sword");

                    SoundManager.PlaySound(GlobalGameDataManager.SoundData.D_ATTACK, 1);

                }
                break;

            case GrabType.Lightsaber:
                if (IsCoolTimeFinished())
                {
                    SkinAnimationManager.SetTriger_Human("Lightsaber");

                    SoundManager.PlaySound(GlobalGameDataManager.SoundData.BN_light_saber_sound_response_3, 1);

                }
                break;
        }

    }

    bool CanAnimCheck()
    {
        if (DeeeerManager.CurrentSTATEValue != DSTATE.Normal && DeeeerManager.CurrentSTATEValue != DSTATE.Human)
        {
            return false;
        }

        if(DeeeerManager.CurrentSkin == SkinType.Bear)
        {
            return false;
        }

        // Passing the check switches the state to Human, so greeting or dancing from Normal also
        // changes state.
        DeeeerManager.Instance.CurrentSTATE.SetValueIfNotEqual(DSTATE.Human);
        IsPlayingAnim = true;

        return true;
    }
}
