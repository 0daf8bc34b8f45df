/*
 * Links the boss's FSM to its hit colliders. HitCheck switches every listed collider together, and
 * Hit moves the FSM to the state named by damageStateName.
 */
using System.Collections.Generic;
using Arbor;
using UnityEngine;

/// <summary>
/// ボスデリア。攻撃中は当たり判定（BossDeerHitChecker）を切り、当たったらひるむ。
/// </summary>
public class BossDeer : MonoBehaviour
{
    [SerializeField] ArborFSM arborFSM;

    /// <summary>
    /// 当たり判定。BossDeerHitChecker のタグが付いたコライダー。
    /// </summary>
    [SerializeField] List<Collider> hitCheckers = new List<Collider>();

    /// <summary>
    /// ひるむステート。
    /// </summary>
    [SerializeField] string damageStateName = "Damage";

    /// <summary>
    /// 当たり判定を切り替える（BossDeerAttackFlag）。
    /// </summary>
    public void HitCheck(bool enable)
    {
        foreach (Collider hitChecker in hitCheckers)
        {
            // Null entries in the list are skipped.
            if (hitChecker) { hitChecker.enabled = enable; }
        }
    }

    /// <summary>
    /// シカの攻撃が当たった。ひるむステートがあればそこへ。
    /// </summary>
    public void Hit()
    {
        if (!arborFSM) return;

        // The state is looked up on every hit. If no state has that name, the hit changes nothing.
        State state = arborFSM.FindState(damageStateName);
        if (state != null)
        {
            arborFSM.Transition(state);
        }
    }
}
