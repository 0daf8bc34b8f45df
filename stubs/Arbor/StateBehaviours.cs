// Stand-in for Arbor's built-in agent and distance state behaviours used as bases by the game.
using UnityEngine;

namespace Arbor.StateMachine.StateBehaviours
{
    /// <summary>
    /// Base of behaviours that drive an AgentController: the one set in the field, else the one
    /// on this GameObject.
    /// </summary>
    public class AgentBase : StateBehaviour
    {
        [SerializeField]
        AgentController _AgentController;

        public AgentController cachedAgentController
        {
            get
            {
                if (!_AgentController)
                {
                    _AgentController = GetComponent<AgentController>();
                }
                return _AgentController;
            }
        }
    }

    /// <summary>
    /// Turns the agent to face _Target each frame, at the NavMeshAgent's angular speed if any.
    /// </summary>
    public class AgentLookAtTransform : AgentBase
    {
        [SerializeField]
        protected FlexibleTransform _Target = new FlexibleTransform();

        public override void OnStateUpdate()
        {
            Transform target = _Target != null ? _Target.value : null;
            if (!target)
            {
                return;
            }
            Vector3 direction = target.position - transform.position;
            direction.y = 0f;
            if (direction.sqrMagnitude < 0.0001f)
            {
                return;
            }
            Quaternion look = Quaternion.LookRotation(direction);
            var agentController = cachedAgentController;
            if (agentController && agentController.agent)
            {
                look = Quaternion.RotateTowards(transform.rotation, look, agentController.agent.angularSpeed * Time.deltaTime);
            }
            transform.rotation = look;
        }
    }

    /// <summary>
    /// Each frame, transitions to _NearState when within _NearDistance of _Target, or to
    /// _FarState when at least _FarDistance away (unconnected links do nothing).
    /// </summary>
    public class DistanceTransition : StateBehaviour
    {
        [SerializeField]
        protected FlexibleTransform _Target = new FlexibleTransform();

        [SerializeField]
        float _NearDistance;

        [SerializeField]
        StateLink _NearState = new StateLink();

        [SerializeField]
        float _FarDistance;

        [SerializeField]
        StateLink _FarState = new StateLink();

        public override void OnStateUpdate()
        {
            Transform target = _Target != null ? _Target.value : null;
            if (!target)
            {
                return;
            }
            float distance = Vector3.Distance(transform.position, target.position);
            if (_NearState.stateID != 0 && distance <= _NearDistance)
            {
                Transition(_NearState);
            }
            else if (_FarState.stateID != 0 && distance >= _FarDistance)
            {
                Transition(_FarState);
            }
        }
    }
}
