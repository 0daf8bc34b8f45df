/*
 * Spawns equipment pickups one unit above a position. DropItem_Random picks uniformly among the
 * DropEquipList entries plus one extra outcome, the katana. The first random drop in the Normal
 * era is always the list's first entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDropManager : SingletonMonoBehaviour<ItemDropManager>
{
    [SerializeField] List<DEquipType> DropEquipList;

    [SerializeField] GameObject prefab_katana;
    [SerializeField] GameObject prefab_lightSaber;

    bool isFirst = true;

    public void DropItem_Random(Vector3 pos)
    {
        pos += Vector3.up;

        // The int upper bound is exclusive, so with 4 entries the result is 0–4, and 4 means the
        // katana.
        int rndInt = Random.Range(0, DropEquipList.Count + 1);

        

        if (isFirst && EraManager.CurrentEra == EraType.Normal)
        {
            isFirst = false;
            rndInt = 0;
        }
        
        if (rndInt < DropEquipList.Count)
        {
            var egType = DropEquipList[rndInt];
            Drop(egType, pos);
        }
        else
        {
            DropKatana(pos);
        }
    }

    public void Drop(DEquipType eType, Vector3 pos)
    {
        // The prefab comes from the deer's equipment table and spawns with its own rotation.
        var prefab = DeeeerManager.Instance.DEquipCheckerScript.DEquipments[eType].Prefab;
        Instantiate(prefab, pos, prefab.transform.rotation);
    }

    public void DropKatana(Vector3 pos)
    {
        Instantiate(prefab_katana, pos, prefab_katana.transform.rotation);
    }

    public void DropLightSaber(Vector3 pos)
    {
        Instantiate(prefab_lightSaber, pos, prefab_lightSaber.transform.rotation);
    }
}
