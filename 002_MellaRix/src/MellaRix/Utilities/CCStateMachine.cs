/*
 * Minimal named state machine attached as a MonoBehaviour. States are registered by unique name,
 * each with enter, stay and leave actions. SetState leaves the current state, enters the new one
 * and then updates the public name. Unity's Update calls the current state's stay action every
 * frame, and does nothing until a state has been set. RegisterStates replaces all earlier
 * registrations but keeps the current state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Utilities
{
    public class CCStateMachine : MonoBehaviour
    {
        public class State
        {
            public string Name { get; protected set; }

            public Action OnEnter = () => { };
            public Action OnStay = () => { };
            public Action OnLeave = () => { };
            
            public State(string name)
            {
                Name = name;
            }

            public State(string name, Action onStart, Action onUpdate, Action onExit)
            {
                Name = name;
                OnEnter = onStart;
                OnStay = onUpdate;
                OnLeave = onExit;
            }
        }
        
        /// <summary>
        /// Registered states keyed by name; names must be unique.
        /// </summary>
        private Dictionary<string, State> _registeredStates = new Dictionary<string, State>();
        private State _currentState;
        /// <summary>
        /// Public copy of the current state's name; it is set after OnEnter runs, so during OnEnter
        /// it still shows the previous name.
        /// </summary>
        public string CurrentState = "";

        public void Update()
        {
            if (_currentState == null) return;
            
            _currentState.OnStay?.Invoke();
        }

        public void RegisterStates(State[] states)
        {
            // Starting from a new dictionary drops every earlier registration, though
            // _currentState still points to its old object.
            _registeredStates = new Dictionary<string, State>();
            for (int i=0; i<states.Length; i++)
            {
                RegisterState(states[i]);
            }
        }
        
        public void RegisterState(State rtsState)
        {
            // A duplicate name throws, so a state array with repeated names fails partway, after
            // the earlier states are registered.
            if (_registeredStates.ContainsKey(rtsState.Name))
                throw new System.ArgumentException("State already initialized: \"" + rtsState.Name + "\"");
            _registeredStates.Add(rtsState.Name, rtsState);
        }

        public void SetState(string stateName)
        {
            if (!_registeredStates.ContainsKey(stateName))
                throw new System.ArgumentException("State \"" + stateName + "\" is not registered");

            if (_currentState != null)
            {
                // Setting the state that is already current does nothing; OnLeave and OnEnter do
                // not run again.
                if (stateName == _currentState.Name)
                    return;
            }

            // The old state's OnLeave runs before the new state's OnEnter.
            if (_currentState != null)
                _currentState.OnLeave();

            _currentState = _registeredStates[stateName];
            _currentState.OnEnter();
            CurrentState = _currentState.Name;
        }
    }
}
