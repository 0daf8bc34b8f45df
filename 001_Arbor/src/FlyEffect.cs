/*
 * Spawns a separate copy of a particle effect from the effect data. While this object stays in
 * contact with a collider, the effect keeps playing at the first contact point, and it stops when
 * any contact ends.
 */
using UnityEngine;
/// <summary>
///     空飛ぶ時の足指定のパーティクルエフェクトを再生する
/// </summary>
public class FlyEffect : UpdateFromEx
{
    ParticleSystem particle;
    void Start()
    {
        var effectObject = ScriptableObjectManager.EffectData.EffectList[14].ParticleObject;
        effectObject = Instantiate(effectObject);
        particle    = effectObject.GetComponent<ParticleSystem>();
    }
    private void OnCollisionStay(Collision other)
    {
        if (!particle.isPlaying) { particle.Play(); }
        particle.transform.position = other.contacts[0].point;
    }

    private void OnCollisionExit(Collision other)
    {
        particle.Stop();
    }
}
