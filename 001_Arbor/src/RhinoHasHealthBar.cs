/*
 * Breakable enemy that, when destroyed, opens up and spawns either a stronger copy of itself or,
 * at generation 5, a lightsaber. Destroy marks it broken, plays effects and the Open animation,
 * swaps the hit box collider for the listed colliders, shows the heart and spawns the next item
 * under spawnParent. A camera impulse and a sound follow after impulseWait seconds. SetGeneration
 * sets each new copy's durability and glow colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class RhinoHasHealthBar : ObjectHasHealthBar
{
    [SerializeField] private Animator animator = default;
    [SerializeField] private Transform spawnParent = default;
    [SerializeField] private Collider hitBoxCollider = default;
    [SerializeField] private List<Collider> colliders = default;
    [SerializeField] private GameObject lightsaber = default;
    [SerializeField] private float impulseWait = 2;
    [SerializeField] private List<Color> Colors = default;
    [SerializeField] private SkinnedMeshRenderer skin = default;
    [SerializeField] private List<MeshRenderer> Skins = default;
    [SerializeField] private CinemachineImpulseSource impulseSource_Big;
    [SerializeField] private GameObject heart;

    public int Generation;

    IEnumerator ImpulseBig()
    {
        yield return new WaitForSeconds(impulseWait);
        impulseSource_Big.GenerateImpulse();
        SoundManager.PlaySound_PitchRandom(SEType.EnemyOpen, 10, Vector3.zero);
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

        animator.SetTrigger("Open");
        SoundManager.PlaySound(SEType.GrassCut, 1, Vector3.zero);

        // The single hit box is switched off and the listed colliders are switched on, so once it
        // opens the body is hit through those instead.
        hitBoxCollider.enabled = false;
        foreach (Collider collider in colliders)
        {
            collider.enabled = true;
        }
        heart.SetActive(true);

        // Starting from generation 0, each of generations 0 to 4 spawns a copy one generation
        // higher, and generation 5 spawns the lightsaber.
        if (Generation < 5)
        {
            GenerateRhino();
        }
        else
        {
            GenerateLightsaber();
        }
            StartCoroutine(ImpulseBig());
    }

    private void GenerateRhino()
    {
        // The prefab is loaded by its Resources path, and its first child must carry a
        // RhinoHasHealthBar.
        var instance = Instantiate(Resources.Load<GameObject>("Prefabs/City Residents/Rhino Total"), spawnParent);
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        // 世代を進める
        instance.transform.GetChild(0).GetComponent<RhinoHasHealthBar>().SetGeneration(Generation + 1);
    }

    public void SetGeneration(int generation)
    {
        this.Generation = generation;
        // Durability doubles with each generation: generation 3 gives 8.
        this.Durability = Mathf.Pow(2, generation);
        skin.material.EnableKeyword("_EMISSION");
        // Colors is indexed by generation, so it needs an entry for every generation used, which
        // is six when the chain runs from 0 to 5. Reading .material gives each renderer its own
        // material copy, so only this rhino changes colour.
        skin.material.SetColor("_EmissionColor", Colors[generation]);
        foreach (var meshRenderer in Skins)
        {
            meshRenderer.material.EnableKeyword("_EMISSION");
            meshRenderer.material.SetColor("_EmissionColor", Colors[generation]);
        }
    }

    private void GenerateLightsaber()
    {
        var instance = Instantiate(lightsaber, spawnParent);
        instance.transform.localPosition = Vector3.up * 0.3f;
        instance.transform.localEulerAngles = new Vector3(0, 180, 0);
        // Dividing by the parent's world scale keeps the saber at the prefab's size: under a
        // parent scaled 2, a scale of 1 becomes 0.5 locally and 1 in the world.
        instance.transform.localScale = lightsaber.transform.localScale / spawnParent.lossyScale.x;
        //スチームの実績解除
        SteamAchievements.Unlock(ACHVType.Rhinosaber);
    }
}
