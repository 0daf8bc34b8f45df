/*
 * Holds an Inspector-editable map from ZoneType to a scene name and a spawn Transform, serialized
 * through Odin's SerializedMonoBehaviour because Unity cannot serialize a Dictionary itself.
 */
using MoreMountains;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

//このスクリプトはシーンの名前を登録できるようにするためのモノ
[System.Serializable]
public class Zones : SerializedMonoBehaviour
{
	[SerializeField]
	public GameObject CanUse_EnemyEditor;

    [System.Serializable]
    public struct ZoneInfo
    {
        public string SceneName;

        public Transform SpawnTransform;
    }

    public Dictionary<ZoneType, ZoneInfo> ZoneInfos = new Dictionary<ZoneType, ZoneInfo>();
}
