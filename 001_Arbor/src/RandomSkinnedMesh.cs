/*
 * Shows one randomly chosen skinned mesh from Skins and hides the rest at start. The integer
 * Random.Range leaves out the upper bound, so each entry is equally likely; Skins must not be
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;
public class RandomSkinnedMesh : UpdateFromEx
{
    [SerializeField]private List<SkinnedMeshRenderer> Skins;
    void Start()
    {
        int shownIndex = UnityEngine.Random.Range(0, Skins.Count);
        foreach (var skin in Skins)
        {
            skin.gameObject.SetActive(false);
        }
        Skins[shownIndex].gameObject.SetActive(true);
    }
}
