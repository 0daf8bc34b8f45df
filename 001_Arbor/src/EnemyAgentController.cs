/*
 * Stores an enemy's current AgentMode and derives the friend flag from it. The setter turns the
 * flag on for Friend, off for Follow, and leaves it unchanged for every other mode.
 */
using Arbor;
using UnityEngine;

/// <summary>
/// 敵（市民）のエージェント。FSM が読むモード（AgentModeTransition）と、味方になっているかを持つ。
/// </summary>
public class EnemyAgentController : AgentController
{
    /// <summary>
    /// A value set in the inspector bypasses the setter, so isFriend starts false whatever this is.
    /// </summary>
    [SerializeField]
    private AgentMode agentMode = AgentMode.Idle;

    private bool isFriend;

    /// <summary>
    /// 味方か。Friend にされると味方になり、Follow に戻されると外れる（DCivilChecker）。
    /// 味方のまま挨拶やダンスをしても味方のまま。
    /// </summary>
    public bool IsFriend
    {
        get { return isFriend; }
    }

    public AgentMode AgentMode
    {
        get { return agentMode; }
        set
        {
            agentMode = value;
            if (value == AgentMode.Friend)
            {
                isFriend = true;
            }
            else if (value == AgentMode.Follow)
            {
                isFriend = false;
            }
        }
    }
}
