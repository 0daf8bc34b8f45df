/*
 * Asset holding tunable numbers (force sizes, a normal-mapping weight, integer resolution pairs)
 * next to static tag and sound-name strings that code can read without any asset instance.
 */
using UnityEngine;

[CreateAssetMenu]
public class ConstantScriptable : ScriptableObject
{

    public float FORCE_SMALL;
    public float FORCE_MEDIUM;
    public float FORCE_LARGE;

    /// <summary>
    /// Static fields are not saved in the asset, so these names are the same for every instance.
    /// </summary>
    public static string Tag_Zone = "Zone";
    public static string Tag_Civil = "Civil";
    public static string Tag_Equip = "EquipTrigger";
    public static string Tag_MountTrigger = "MountTrigger";
    public static string Tag_Grabbable = "Grabbable";

    public static string Sound_Master = "Master";
    public static string Sound_BGM = "BGM";
    public static string Sound_SE = "SE";
    public static string Sound_SE_Timeline = "SE_Timeline";

    public float NormalMappingWeight;

    public Vector2Int[] Resolutions;

}
