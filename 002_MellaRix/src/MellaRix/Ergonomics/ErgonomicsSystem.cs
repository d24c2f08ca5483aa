/*
 * Abstract singleton base for ergonomics systems. It holds the active task, the human model and
 * the configured pose, and it drives tasks through a CCStateMachine found on the same GameObject.
 * A subclass is expected to call BindTasks and InitializeStateMachine with its tasks before any
 * ActivateTask. Each task becomes a state keyed by its Identifier, and SetState only logs an error
 * while no machine is set. ActivateTask records the task and then switches to its state, whose
 * entry and exit run the task's Activate and Deactivate. SendCalibration hands the stored pose and
 * model to tasks that accept calibration.
 */
using System.Collections.Generic;
using MellaRix.Interactions;
using MellaRix.Utilities;
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

namespace MellaRix.Ergonomics
{
    public abstract class ErgonomicsSystem : Singleton<ErgonomicsSystem>
    {
        public bool IsErgonomyActive { get; protected set; }
        public HumanModel CurrentHumanModel { get; protected set; }

        /// <summary>
        /// Reads an empty string when no task is active; the setter is empty, so assigning to this
        /// property has no effect.
        /// </summary>
        public virtual string CurrentTask
        {
            get
            {
                if (_currentTask == null)
                    return "";

                return _currentTask.Description;
            }
            protected set { }
        }

        protected CCStateMachine _statemachine;
        protected ErgonomicsTask _currentTask;

        protected Vector3 _configuredPosition;
        protected Quaternion _configuredRotation;

        public abstract void StartErgoCheck();
        public abstract void StopErgoCheck();

        /// <summary>
        /// The task is stored before the state switch, so CurrentTask reports it even when SetState
        /// only logs an error.
        /// </summary>
        public virtual void ActivateTask(ErgonomicsTask task)
        {
            _currentTask = task;

            SetState(task);
        }

        protected void SendCalibration(ErgonomicsTask task)
        {
            // if the task implements the ICalibratedTask interface, a call to set the calibration
            // can be sent. The behavior depends on the implemented interface

            if (task is ICalibratedTask calibratedTask)
            {
                calibratedTask.SetCalibration(_configuredPosition, _configuredRotation, CurrentHumanModel);
            }
        }

        protected virtual void BindTasks(IEnumerable<ErgonomicsTask> tasks)
        {
            foreach (var task in tasks)
            {
                task.BindSystem(this);
            }
        }

        protected virtual void InitializeStateMachine(IEnumerable<ErgonomicsTask> tasks, params CCStateMachine.State[] additionalStates)
        {
            // Needs a CCStateMachine on this GameObject; a null additionalStates array is skipped,
            // and extra states are registered before the task states.
            _statemachine = GetComponent<CCStateMachine>();

            if (additionalStates != null)
            {
                foreach (var state in additionalStates)
                {
                    _statemachine.RegisterState(state);
                }
            }

            foreach (var task in tasks)
            {
                _statemachine.RegisterState(new ErgonomicsState(task));
            }
        }

        protected virtual void SetState(ErgonomicsTask task)
        {
            SetState(task.Identifier);
        }

        protected virtual void SetState(string stateName)
        {
            if (_statemachine == null)
            {
                UnityEngine.Debug.LogError("CCStatemachine not initialized", this);
                return;
            }

            _statemachine.SetState(stateName);
        }
    }

    public class ErgonomicsState : CCStateMachine.State
    {
        /// <summary>
        /// Maps the task's Activate and Deactivate onto the state's callbacks, with an empty action
        /// passed between them, under the task's Identifier.
        /// </summary>
        public ErgonomicsState(ErgonomicsTask task) : base(task.Identifier, task.Activate, () => { }, task.Deactivate)
        {
        }
    }
}
