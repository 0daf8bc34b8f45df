using UnityEngine;

/// <summary>
/// A General switch is pressed by anything; other kinds only by a SwitchKey of the same kind.
/// </summary>
public enum SwitchKeyType
{
    General,
}

/// <summary>
/// Runs in edit mode, so keys get the DeerHitCollider layer in the editor as well.
/// </summary>
[ExecuteInEditMode]
public class SwitchKey : MonoBehaviour
{
    [SerializeField] public SwitchKeyType KeyType;

    private void Start()
    {
        gameObject.layer = LayerMask.NameToLayer("DeerHitCollider");

    }
}
