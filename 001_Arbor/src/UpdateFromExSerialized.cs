/*
 * The Odin counterpart of UpdateFromEx: while enabled, UpdateManager calls its UpdateMe and
 * FixedUpdateMe by order. It has no LateUpdateMe.
 */
using Sirenix.OdinInspector;

/// <summary>
/// UpdateFromEx の Odin 版。
/// </summary>
public class UpdateFromExSerialized : SerializedMonoBehaviour
{
    public int order;

    public virtual void OnEnable()
    {
        UpdateManager.Add(this);
    }

    public virtual void OnDisable()
    {
        UpdateManager.Remove(this);
    }

    public virtual void UpdateMe() { }

    public virtual void FixedUpdateMe() { }
}
