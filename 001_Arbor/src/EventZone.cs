/*
 * Marks the object as a zone of the chosen type: Awake sets its update order and Start sets its
 * tag.
 */
using UnityEngine;
public class EventZone : UpdateFromEx
{
    [SerializeField]   public ZoneType zoneType;
    private void Awake() => UpdateOrder = 4;
    private void Start() => gameObject.tag = ConstantScriptable.Tag_Zone;
}
