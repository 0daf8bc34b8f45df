/*
 * Calls SceneChanger.Reload when an object tagged DHitBox enters this trigger.
 */
using UnityEngine;
public class DeerWarp : MonoBehaviour
{
    [SerializeField] ZoneType zoneType;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "DHitBox") { SceneChanger.Reload(); }
    }
}
