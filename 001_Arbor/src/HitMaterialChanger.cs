/*
 * Hit box that swaps the skinned mesh's material to the next one in the list on every hit, before
 * passing the damage on.
 */
using System.Collections.Generic;
using UnityEngine;

public class HitMaterialChanger : EnemyHitBox
{
    [SerializeField] private SkinnedMeshRenderer skinnedMeshRenderer;
    [SerializeField] private List<Material> materials;

    private int currentIndex = 0;

    // 敵にヒットするたびにダメージを与えるメソッドを実行する
    public override bool GetDamage(float damage, float damageInterval, bool activateRagdoll)
    {
        MaterialChange();

        // The material changes even when the base call returns false.
        return base.GetDamage(damage, damageInterval, activateRagdoll);
    }

    public virtual void MaterialChange()
    {
        // The index advances before the material is assigned, so with three materials successive
        // hits show 1, 2, 0, 1.
        currentIndex++;
        if (currentIndex >= materials.Count)
        {
            currentIndex = 0;
        }

        skinnedMeshRenderer.material = materials[currentIndex];
    }
}
