using UnityEngine;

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
