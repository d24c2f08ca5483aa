/*
 * Base component for tools. Activate and Deactivate set the serialized active flag first and then
 * raise OnActivated or OnDeactivated, so subscribers already see the new IsActive value.
 * Subclasses can override these, Refresh and ToolIsWorkingProperly; by default Refresh does
 * nothing and ToolIsWorkingProperly reports true.
 */
using System;
using UnityEngine;
using MellaRix.Moduls;

namespace MellaRix.Tools {
    public abstract class CCTool : MonoBehaviour {
        public Action OnActivated = () => { };
        public Action OnDeactivated = () => { };
        [SerializeField, ReadOnly]
        private bool _active;

        public bool IsActive { get { return _active; } private set { _active = value; } }
        /// <summary>
        /// Only subclasses can set this; the base class never changes it.
        /// </summary>
        public bool IsInUse { get; protected set; }

        private void Awake() {
            ModulManager.Instance.OnModuleChanged += (module) => {
                var temp = UserPermissions.IsAdmin;
            };
        }

        private void LocalToolDeactivate() {
            if (_active) {
                Deactivate();
            }
        }

        public virtual void Activate() {
            IsActive = true;
            OnActivated();
        }

        public virtual void Deactivate() {
            IsActive = false;
            OnDeactivated();
        }

        public virtual void Refresh() {
        }

        public virtual bool ToolIsWorkingProperly() {
            return true;
        }
    }
}
