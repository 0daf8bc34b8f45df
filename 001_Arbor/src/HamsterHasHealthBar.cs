/*
 * When broken, the object plays its break effect, shows an empty health bar, attaches itself to
 * the AutoRotate object and plays its Dead animation. It then stops the rotation for StopTime
 * seconds and switches off Cables through PowerPlant, if one exists. After those seconds it gains
 * a Rigidbody and the grabbable tag, so physics moves it and it can be picked up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using MoreMountains.Tools; 

public class HamsterHasHealthBar : ObjectHasHealthBar
{
    [SerializeField]private AutoRotate autoRotate;
    [SerializeField]private float StopTime = 5;
    [SerializeField] private List<MeshRenderer> Cables;
    private Animator animator;
    private Animator Animator
    {
        get
        {
            // The Animator is fetched on first use and kept.
            if (!animator)
            {
                animator = GetComponent<Animator>();
            }
            return animator;
        }
    }
    public override void Destroy()
    {
        // ぶっ壊した
        HP = 0;
        hasBreak = true;

        // エフェクト再生
        EffectPlay();

        // 体力バー表示
        HealthBarManager.DisplayHealthBar(gameObject, 0, -1, false);

        // Reparenting comes before the stop, so the object rides along with the rotation until it
        // halts.
        transform.parent = autoRotate.transform;
        Animator.SetTrigger("Dead");

        //音
        SoundManager.PlaySound(SEType.Organic_Small, 1, Vector3.zero);

        // 自動回転を止める
        autoRotate.DoStop(StopTime);
        StartCoroutine(AddRigidbody(StopTime));
        if (PowerPlant.Instance)
        {
            PowerPlant.Instance.OFF(Cables);
        }
    }

    IEnumerator AddRigidbody(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.AddComponent< Rigidbody>();
        gameObject.tag = ConstantScriptable.Tag_Grabbable;
    }
}
