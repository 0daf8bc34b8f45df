// Stand-in for Arbor's state machine runtime: ArborFSMInternal, State, StateLink, StateBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Arbor
{
    /// <summary>
    /// A node of the FSM. Its behaviours are the StateBehaviour components of the FSM's GameObject
    /// whose stateID matches.
    /// </summary>
    [Serializable]
    public sealed class State
    {
        public string name;

        [SerializeField]
        int _StateID;

        public int stateID { get { return _StateID; } }

        public State(int stateID, string name)
        {
            _StateID = stateID;
            this.name = name;
        }
    }

    /// <summary>
    /// A connection to a state by id; stateID 0 means "not connected".
    /// </summary>
    [Serializable]
    public class StateLink
    {
        public int stateID;
    }

    /// <summary>
    /// A finite state machine driven by the engine's frames: the start state begins at Start,
    /// the current state's behaviours are updated each Update, and only they stay enabled.
    /// </summary>
    public class ArborFSMInternal : NodeGraph
    {
        // Deeper nested transitions (states that transition on begin in a cycle) wait for the next Update.
        const int kMaxTransitionDepth = 32;

        [SerializeField]
        List<State> _States = new List<State>();

        [SerializeField]
        int _StartStateID;

        State _CurrentState;
        State _PendingState;
        State _EndRequest;
        int _TransitionDepth;
        int _TransitionCount;
        bool _Ending;

        public State currentState { get { return _CurrentState; } }

        /// <summary>
        /// Adds a state with a new non-zero id; the first state made becomes the start state.
        /// </summary>
        public State CreateState(string name)
        {
            int id = 1;
            foreach (var s in _States)
            {
                id = Mathf.Max(id, s.stateID + 1);
            }
            var state = new State(id, name);
            _States.Add(state);
            if (_StartStateID == 0)
            {
                _StartStateID = id;
            }
            return state;
        }

        /// <summary>
        /// Adds a behaviour component for the state; it stays disabled unless the state is current.
        /// </summary>
        public T AddBehaviour<T>(State state) where T : StateBehaviour
        {
            var behaviour = gameObject.AddComponent<T>();
            behaviour.Attach(this, state.stateID);
            behaviour.enabled = state == _CurrentState;
            if (state == _CurrentState)
            {
                behaviour.begun = true;
                behaviour.OnStateBegin();
            }
            return behaviour;
        }

        public State FindState(string stateName)
        {
            foreach (var state in _States)
            {
                if (state.name == stateName)
                {
                    return state;
                }
            }
            return null;
        }

        public State GetStateFromID(int stateID)
        {
            if (stateID == 0)
            {
                return null;
            }
            foreach (var state in _States)
            {
                if (state.stateID == stateID)
                {
                    return state;
                }
            }
            return null;
        }

        public List<StateBehaviour> GetBehaviours(State state)
        {
            var list = new List<StateBehaviour>();
            if (state == null)
            {
                return list;
            }
            foreach (var behaviour in GetComponents<StateBehaviour>())
            {
                if (behaviour.nodeGraph == this && behaviour.stateID == state.stateID)
                {
                    list.Add(behaviour);
                }
            }
            return list;
        }

        public void Transition(StateLink nextStateLink)
        {
            if (nextStateLink != null)
            {
                Transition(GetStateFromID(nextStateLink.stateID));
            }
        }

        /// <summary>
        /// Ends the current state's behaviours (OnStateEnd, disabled), then enables and begins the
        /// next state's. A transition asked for while beginning happens at once; one asked for
        /// while ending follows right after.
        /// </summary>
        public void Transition(State nextState)
        {
            if (nextState == null)
            {
                return;
            }
            if (_Ending)
            {
                _EndRequest = nextState;
                return;
            }
            if (_TransitionDepth >= kMaxTransitionDepth)
            {
                _PendingState = nextState;
                return;
            }

            _TransitionDepth++;
            try
            {
                if (_CurrentState != null)
                {
                    _Ending = true;
                    try
                    {
                        foreach (var behaviour in GetBehaviours(_CurrentState))
                        {
                            if (behaviour && behaviour.begun)
                            {
                                behaviour.begun = false;
                                behaviour.OnStateEnd();
                            }
                            if (behaviour)
                            {
                                behaviour.enabled = false;
                            }
                        }
                    }
                    finally
                    {
                        _Ending = false;
                    }
                }

                if (_EndRequest != null)
                {
                    nextState = _EndRequest;
                    _EndRequest = null;
                }

                _CurrentState = nextState;
                int count = ++_TransitionCount;
                foreach (var behaviour in GetBehaviours(nextState))
                {
                    if (count != _TransitionCount)
                    {
                        break; // a behaviour already moved the FSM on
                    }
                    if (!behaviour)
                    {
                        continue;
                    }
                    behaviour.enabled = true;
                    behaviour.begun = true;
                    behaviour.OnStateBegin();
                }
            }
            finally
            {
                _TransitionDepth--;
            }
        }

        // Messages are protected so that the engine finds them on the sealed ArborFSM.
        // A fresh (or copied) FSM starts with no current state and every behaviour disabled.
        protected void Awake()
        {
            _CurrentState = null;
            _PendingState = null;
            foreach (var behaviour in GetComponents<StateBehaviour>())
            {
                if (behaviour.nodeGraph == this)
                {
                    behaviour.begun = false;
                    behaviour.enabled = false;
                }
            }
        }

        protected void Start()
        {
            if (_CurrentState == null)
            {
                Transition(GetStateFromID(_StartStateID));
            }
        }

        protected void Update()
        {
            if (_PendingState != null)
            {
                var pending = _PendingState;
                _PendingState = null;
                Transition(pending);
            }
            var state = _CurrentState;
            if (state == null)
            {
                return;
            }
            foreach (var behaviour in GetBehaviours(state))
            {
                if (_CurrentState != state)
                {
                    break;
                }
                if (behaviour && behaviour.enabled && behaviour.begun)
                {
                    behaviour.OnStateUpdate();
                }
            }
        }
    }

    /// <summary>
    /// A behaviour of one state. The FSM enables it while its state is current and calls
    /// OnStateBegin, OnStateUpdate each frame, and OnStateEnd.
    /// </summary>
    public class StateBehaviour : NodeBehaviour
    {
        [SerializeField, HideInInspector]
        int _StateID;

        internal bool begun;

        public int stateID { get { return _StateID; } }

        public ArborFSMInternal stateMachine { get { return nodeGraph as ArborFSMInternal; } }

        internal void Attach(ArborFSMInternal fsm, int stateID)
        {
            nodeGraph = fsm;
            _StateID = stateID;
        }

        public virtual void OnStateBegin()
        {
        }

        public virtual void OnStateUpdate()
        {
        }

        public virtual void OnStateEnd()
        {
        }

        /// <summary>
        /// Moves the FSM to the linked state; ignored when the link is not connected or this
        /// behaviour's state is no longer current.
        /// </summary>
        public void Transition(StateLink nextStateLink)
        {
            var fsm = stateMachine;
            if (!fsm || nextStateLink == null || nextStateLink.stateID == 0)
            {
                return;
            }
            var current = fsm.currentState;
            if (current == null || current.stateID != _StateID)
            {
                return;
            }
            fsm.Transition(nextStateLink);
        }
    }
}
