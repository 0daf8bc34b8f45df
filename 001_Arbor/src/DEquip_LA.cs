/*
 * Jump booster. While equipped, the deer's jump height multiplier is 21 instead of 7 and the
 * human's jump power is 40 instead of 20. OnJump_Human and OnJump_Deer trigger the jet particles,
 * the boost sound and a spine fire. The deer version waits 0.2 seconds first, and at most one
 * effect plays per second.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DEquip_LA : DEquipment
{
    [SerializeField]
    ParticleSystem Jet_R;
    [SerializeField]
    ParticleSystem Jet_L;
    [SerializeField] private AudioSource sfx_exp_boost;

    private float coolTime = 1;

    private float waitTime = 0.2f;

    float lastTime;

    public override void OnEquip()
    {
        base.OnEquip();

        DeeeerManager.Instance.HeadControllerScript.animal.JumpHeightMultiplier = 21;

        DeeeerManager.Instance.DHumanScript.gameObject.GetComponent<ThirdPersonEngineController.JumpAbility>().jumpPower = 40;
    }

    public override void OnUnequip()
    {
        base.OnUnequip();

        DeeeerManager.Instance.HeadControllerScript.animal.JumpHeightMultiplier = 7;

        DeeeerManager.Instance.DHumanScript.gameObject.GetComponent<ThirdPersonEngineController.JumpAbility>().jumpPower = 20;
    }

    private void EffectPlay()
    {
        // A disabled object skips the effect.
        if (!this.gameObject.activeInHierarchy)
            return;

        // For example, jumps at 0.0 s and 0.5 s give one effect, and a jump at 1.1 s gives
        // another.
        if (IsEquipped && Time.time - lastTime > coolTime)
        {
            lastTime = Time.time;
            Jet_R.Play();
            Jet_L.Play();
            sfx_exp_boost.Play();
            DeeeerManager.Instance.DEquipCheckerScript.Fire_Spine();
        }
    }

    public void OnJump_Human()
    {
        EffectPlay();
    }

    public void OnJump_Deer()
    {
        // StartCoroutine cannot run on an inactive object, so this check comes before it.
        if (!this.gameObject.activeInHierarchy)
            return;

        StartCoroutine(_OnJump_Deer());
    }

    IEnumerator _OnJump_Deer()
    {
        yield return new WaitForSeconds(waitTime);

        EffectPlay();
    }
}
