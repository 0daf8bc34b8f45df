/*
 * Declares a gun equipment that adds nothing to DEquip_Gun.
 */
using UnityEngine;
using MoreMountains.Tools;

public class DEquip_GoldenGun : DEquip_Gun
{
}
