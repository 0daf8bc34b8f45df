/*
 * Spawns particle prefabs and plays sound effects at world positions, both looked up by EffectType
 * in the effect data. Spawned effects are parented to the manager, which removes its oldest child
 * once more than maxEfxCount are present. Each effect is also destroyed 10 seconds after it
 * spawns.
 */
using UnityEngine;

/// <summary>
/// Index into EffectDataScriptable.EffectList, so the order must match that list. None is the
/// first entry, which has no particle or sound.
/// </summary>
public enum EffectType
{
    None,
    BlowOff_Car,
    AntlersStuck,
    Explosion_M,
    Explosion_L,
    CowSummon_Blue,
    CowSummon_Red,
    SheepSummon,
}

public class EffectManager : SingletonMonoBehaviour<EffectManager>
{
    private int maxEfxCount = 20;

    public static void EffectPlay(EffectType effectType, Vector3 point, bool isPrefabRotation)
    {
        // Selecting this overload uses the prefab's own rotation instead of identity; the bool's
        // value is not read.
        Quaternion prefabRotation = ScriptableObjectManager.EffectData.EffectList[(int)effectType].ParticleObject.transform.rotation;
        EffectPlay(effectType, point, prefabRotation);
    }

    public static void EffectPlay(EffectType effectType, Vector3 point)
    {
        EffectPlay(effectType, point, Quaternion.identity);
    }

    public static void EffectPlay(EffectType effectType, Vector3 point, Quaternion quaternion)
    {
        // Only child 0, the oldest spawned, is removed per call, and Destroy takes effect at the
        // end of the frame.
        if(EffectManager.Instance.transform.childCount > EffectManager.Instance.maxEfxCount)
        {
            Destroy(EffectManager.Instance.transform.GetChild(0).gameObject);
        }

        var effect = ScriptableObjectManager.EffectData.EffectList[(int)effectType];

        if (effect!=null && effect.ParticleObject != null)
        {
            var prefab = effect.ParticleObject;
            var effectObject = Instantiate(prefab, point, quaternion, EffectManager.Instance.transform);

            var particle = effectObject.GetComponent<ParticleSystem>();
            if(particle)
            {
                // Emits one particle straight away on the new system.
                particle.Emit(1);
            }

            Destroy(effectObject, 10f);
        }

        // The sound still plays when the entry has no particle prefab.
        var clip = effect.SoundEffect;
        if (clip)
        {
            SoundManager.PlaySound_PitchRandom(clip, 10, point);
        }
    }
}
