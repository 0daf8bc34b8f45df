/*
 * Spawns effectObj, unrotated, where a collider tagged targetTag enters this trigger, at the point
 * of its bounds nearest this object.
 */
using UnityEngine;

public class TouchAndEffect : MonoBehaviour
{
    [SerializeField] GameObject effectObj;
    [SerializeField] string targetTag;


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == targetTag)
        {
            var point = other.ClosestPointOnBounds(this.transform.position);

            Instantiate(effectObj, point, Quaternion.identity);
        }
    }


}
