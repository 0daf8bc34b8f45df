/// <summary>
/// What an enemy agent is doing; EnemyAgentController keeps it and AgentModeTransition moves the
/// FSM by it. Deefy and Friend are set by the deer's civilian actions.
/// </summary>
public enum AgentMode
{
    Idle,
    Escape,
    Attack,
    Follow,
    Greet,
    Dance,
    Deefy,
    Friend,
}
