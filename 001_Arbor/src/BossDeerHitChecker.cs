/*
 * Passes hits to the owning BossDeer, which is found in the parents on first use when not assigned
 * and then kept.
 */
using UnityEngine;

/// <summary>
/// ボスデリアの当たり判定。シカの攻撃（DHitCollider）が当たると OnHit が呼ばれる。
/// </summary>
public class BossDeerHitChecker : MonoBehaviour
{
    [SerializeField] BossDeer bossDeer;

    public void OnHit()
    {
        if (!bossDeer) bossDeer = GetComponentInParent<BossDeer>();
        if (bossDeer) bossDeer.Hit();
    }
}
