/*
 * Base class for the steps of an ergonomics check. It holds an identifier, a description,
 * completion and abort events that pass the task itself, the ErgonomicsSystem it is bound to, and
 * an active flag that Activate and Deactivate set.
 */
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Ergonomics
{
    public abstract class ErgonomicsTask : MonoBehaviour
    {
        public class TaskChangeEvent : UnityEvent<ErgonomicsTask>
        {
        }

        public string Identifier = "";
        public string Description = "";

        public TaskChangeEvent OnTaskCompleted = new TaskChangeEvent();
        public TaskChangeEvent OnTaskAborted = new TaskChangeEvent();

        protected ErgonomicsSystem _system;

        protected bool _isActive = false;

        public virtual void BindSystem(ErgonomicsSystem system)
        {
            _system = system;
        }

        public virtual void Activate()
        {
            _isActive = true;
        }

        public virtual void Deactivate()
        {
            _isActive = false;
        }

        /// <summary>
        /// Warns in the editor whenever the identifier is left empty.
        /// </summary>
        private void OnValidate()
        {
            if(Identifier.Length == 0)
                Debug.LogWarning("Checklist task identifier is empty", this);
        }
    }
}
