/*
 * Raycast wrappers that ignore triggers and also draw a debug line for 0.1 seconds, blue to the
 * hit point on a hit and green along the full range on a miss.
 */
using UnityEngine;

public static class PhysicsExtentsion
{
    private const float RAY_DISPLAY_TIME = 0.1f;

    public static bool RaycastAndDraw(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
    {
        // The Ray overload just unpacks origin and direction.
        return RaycastAndDraw(ray.origin, ray.direction, out hit, maxDistance, layerMask);
    }

    public static bool RaycastAndDraw(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
    {
        if (Physics.Raycast(origin, direction, out hit, maxDistance, layerMask, QueryTriggerInteraction.Ignore))
        {
            // Using hit.point minus origin as the direction makes the drawn line end exactly at
            // the hit.
            Debug.DrawRay(origin, hit.point - origin, Color.blue, RAY_DISPLAY_TIME, false);
            return true;
        }
        else
        {
            // The line's length equals maxDistance only when direction has unit length.
            Debug.DrawRay(origin, direction * maxDistance, Color.green, RAY_DISPLAY_TIME, false);
            return false;
        }
    }
}
