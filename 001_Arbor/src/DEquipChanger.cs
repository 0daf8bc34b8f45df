/*
 * Marks a pickup collider with the equipment type it grants.
 */
using UnityEngine;

public class DEquipChanger : UpdateFromEx
{
    [SerializeField]
    public DEquipType EquipType;

    private void Awake()
    {
        order = 4;
    }
}
