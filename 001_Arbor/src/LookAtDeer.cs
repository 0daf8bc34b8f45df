/*
 * A LookAt that falls back to targeting the deer hitbox when no Target is assigned.
 */
using MalbersAnimations.Utilities;
using UnityEngine;

/// <summary>
/// 常にシカの方を見る
/// </summary>
public class LookAtDeer : LookAt
{
    public override void Awake()
    {
        if (!Target && DeeeerManager.Instance && DeeeerManager.Instance.DHitboxScript) Target = DeeeerManager.Instance.DHitboxScript.transform;
        // If no target can be found, the component turns itself off, but base.Awake still runs.
        if (!Target) this.enabled = false;
        base.Awake();
    }
}
