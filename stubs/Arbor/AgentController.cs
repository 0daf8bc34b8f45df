// Stand-in for Arbor's AgentController: drives the NavMeshAgent and Animator of its GameObject.
using UnityEngine;
using UnityEngine.AI;

namespace Arbor
{
    /// <summary>
    /// Front for the agent's NavMeshAgent (on this GameObject) and Animator (here or in children).
    /// </summary>
    public class AgentController : MonoBehaviour
    {
        [SerializeField]
        NavMeshAgent _Agent;

        [SerializeField]
        Animator _Animator;

        public NavMeshAgent agent
        {
            get
            {
                if (!_Agent)
                {
                    _Agent = GetComponent<NavMeshAgent>();
                }
                return _Agent;
            }
        }

        public Animator animator
        {
            get
            {
                if (!_Animator)
                {
                    _Animator = GetComponentInChildren<Animator>();
                }
                return _Animator;
            }
        }

        public void Stop()
        {
            if (agent)
            {
                agent.isStopped = true;
            }
        }

        public void Resume()
        {
            if (agent)
            {
                agent.isStopped = false;
            }
        }

        /// <summary>
        /// Moves the agent and its transform to position at once.
        /// </summary>
        public void Warp(Vector3 position)
        {
            if (agent)
            {
                agent.Warp(position);
            }
            transform.position = position;
        }
    }
}
