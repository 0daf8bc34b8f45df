/*
 * Asset listing equipment entries, each pairing a DEquipment value with a prefab and a type.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class ItemScriptable : ScriptableObject
{
    public struct DEquipInfo
    {
        public DEquipment Equipment;
        public GameObject Prefab;
        public DEquipType Type;
    }

    public List<DEquipInfo> DEquipments;
}
