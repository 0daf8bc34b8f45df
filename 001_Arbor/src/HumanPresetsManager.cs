/*
 * Empty singleton that only provides a HumanPresetsManager instance.
 */
using UnityEngine;
using HumanPresets;

public class HumanPresetsManager : SingletonSerializedMonoBehaviour<HumanPresetsManager>
{
    
}
