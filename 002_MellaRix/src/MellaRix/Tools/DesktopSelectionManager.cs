/*
 * Singleton that, on Start, gathers every DesktopSelectionBase under its GameObject, including
 * inactive ones. It hands each one a reference back to itself and indexes them by SelectionType.
 * Suspension changes are forwarded to EnableEvent after the base handling.
 */
using MellaRix.Tools.Selection;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Tools {
    public class DesktopSelectionManager : Singleton<DesktopSelectionManager> {
        public Action<bool> EnableEvent = x => { };
        private Dictionary<SelectionType, DesktopSelectionBase> _desktopSelections = new Dictionary<SelectionType, DesktopSelectionBase>();

        private void Start() {
            Initialize();
        }

        protected override void OnSuspension(bool enable) {
            base.OnSuspension(enable);
            EnableEvent.Invoke(enable);
        }

        private void Initialize() {
            _desktopSelections = new Dictionary<SelectionType, DesktopSelectionBase>();
            var temp = gameObject.GetComponentsInChildren<DesktopSelectionBase>(true);
            foreach (var selection in temp) {
                selection.Initialize(this);
                // Add throws if two children report the same SelectionType.
                _desktopSelections.Add(selection.SelectionType, selection);
            }
        }
    }
}
