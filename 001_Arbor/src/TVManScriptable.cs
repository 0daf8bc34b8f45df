/*
 * Asset listing named entries that each pair a material with a voice clip, plus a change interval,
 * a noise material and a noise duration.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class TVManData : ScriptableObject
{
    public List<TVManAsset> TVManAssets;
    public float TVChangeInterval = 3.0f;
    public Material TVNoiseMaterial;
    public float TVNoiseTime = 0.5f;
}
[System.Serializable]
public class TVManAsset
{
    public string TName;
    public Material TMaterial;
    public AudioClip TVoice;
}
