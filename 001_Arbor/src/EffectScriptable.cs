/*
 * Asset gathering audio and visual resources: car engine clips in accel/decel high/low sets plus a
 * second _SF set, effect entries pairing a particle prefab with a sound, per-gun fire and shell
 * prefabs with a fire sound and interval, a block of background music clips, and a list of meshes.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class EffectDataScriptable : ScriptableObject
{
    public AudioClip SE_CAR_AccelHigh;
    public AudioClip SE_CAR_AccelLow;
    public AudioClip SE_CAR_DecelHigh;
    public AudioClip SE_CAR_DecelLow;

    public AudioClip SE_CAR_AccelHigh_SF;
    public AudioClip SE_CAR_AccelLow_SF;
    public AudioClip SE_CAR_DecelHigh_SF;
    public AudioClip SE_CAR_DecelLow_SF;

    /// <summary>
    /// Entries carry their EffectTYPE as a field; nothing here stops two entries from sharing a
    /// type.
    /// </summary>
    public List<Effect> EffectList = new List<Effect>();

    public List<AudioClip> SFXList = new List<AudioClip>();

    public List<Effect_Gun> EffectGunList = new List<Effect_Gun>();

    /// <summary>
    /// Created with new so a fresh asset already has a BGM block to fill in rather than a null
    /// field.
    /// </summary>
    public BGM BGM = new BGM();

    public List<Mesh> SushiMeshes = new List<Mesh>();
}
[System.Serializable]
public class Effect
{
    public string Name = "なまえ";
    public EffectType EffectTYPE;
    public GameObject ParticleObject;
    public AudioClip SoundEffect;
}
[System.Serializable]
public class Effect_Gun
{
    public GunType GunType;
    public GameObject FireFXPrefab;
    public GameObject ShellFXPrefab;
    public AudioClip FireSFX;
    public float FireInterval = 0.5f;
}

[System.Serializable]
public class BGM
{
    public AudioClip BGM_E;
    public AudioClip BGM_D;
    public AudioClip BGM_C;
    public AudioClip BGM_B;
    public AudioClip BGM_A;
    public AudioClip BGM_D_Future;
    public AudioClip BGM_C_Future;
    public AudioClip BGM_B_Future;
    public AudioClip BGM_KOALA;
    public AudioClip BGM_BossDog;
    public AudioClip BGM_WARP;
    public AudioClip BGM_Future;
    public AudioClip BGM_Riding;
    public AudioClip BGM_Juke;
    public AudioClip BGM_BossDeer;
    public AudioClip BGM_BossDeer_2;
    public AudioClip BGM_Title;
    public AudioClip BGM_Suspence;
    public AudioClip BGM_DLC;
    public AudioClip BGM_DLC_2;
}
