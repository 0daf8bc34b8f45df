/*
 * Each update, writes the world position of a deer-related transform into the _ObjectPosition
 * vector of every listed renderer's material.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シーカの位置をシェーダーに送る。
/// </summary>
[ExecuteInEditMode]
public class PosToShader : UpdateFromEx
{
    /// <summary>
    /// ターゲットに対し、あたり判定を出しておくとき何体か
    /// </summary>
    [SerializeField]
    private float targetDistance = 1f;

    /// <summary>
    /// シカの位置。
    /// </summary>
    [SerializeField]
    private Transform positionTargetTransform = default;

    /// <summary>
    /// シカの位置。
    /// </summary>
    [SerializeField]
    private Transform positionTargetTransform_Damaged = default;

    /// <summary>
    /// 書き込むレンダラーリスト。
    /// </summary>
    [SerializeField]
    private List<Renderer> RendererList = default;

    [SerializeField]
    private List<GameObject> InternalOrgans = default;

    /// <summary>
    /// 毎フレーム
    /// </summary>
    public override void UpdateMe()
    {
        Transform target = positionTargetTransform;

        // While the deer hitbox is invincible, the position comes from the damaged transform
        // instead.
        if (DeeeerManager.Instance.DHitboxScript.IsInvincible) target = positionTargetTransform_Damaged;
        foreach (var item in RendererList)
        {
            // This writes to the shared material, so every renderer using that material gets the
            // same position, not only the listed ones.
            item.sharedMaterial.SetVector("_ObjectPosition", target.position);
        }
    }
}
