/*
 * Destroys this object after DestroyTime seconds, counting down only while IsActive is true.
 */
using UnityEngine;

public class RagdollDestroyer : UpdateFromEx 
{
    public bool IsActive = true;
    [SerializeField] private float DestroyTime = 5;

    public override void UpdateMe()
    {
        if (!IsActive)
        {
            return;
        }

        DestroyTime -= Time.deltaTime;
        if (DestroyTime <= 0)
        {
            IsActive = false;
            // Detaching first removes the object from its parent at once, because Destroy only
            // takes effect after the current frame.
            transform.parent = null;
            Destroy(gameObject);
        }
    }
}
