/*
 * Gun type that adds nothing to the behaviour of DEquip_Gun.
 */
using TMPro;
using UnityEngine;

public class DEquip_Rpg : DEquip_Gun
{

}
