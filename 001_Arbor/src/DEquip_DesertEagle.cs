/*
 * Gun type that adds nothing to the behaviour of DEquip_Gun.
 */
using UnityEngine;

public class DEquip_DesertEagle : DEquip_Gun
{

}
