/*
 * Drives a pair of buttons that issue a show/hide command for the current selection, and hides the
 * tool's own GameObject when nothing is selected. Setting SetActive to true subscribes to
 * selection and command events, and false unsubscribes. After each selection change the panel is
 * re-enabled. After each executed or undone command, the buttons are matched to the first selected
 * object's activeSelf.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Selection;
using MellaRix.Tools;
using MellaRix.XRMode;
using UnityEngine;

namespace MellaRix.UI
{
    public class VisibilityTool : Singleton<VisibilityTool>
    {
        [Header("Interactables")]
        [SerializeField]
        private ButtonVR _show;
        [SerializeField]
        private ButtonVR _hide;

        private bool _active;

        public bool SetActive
        {
            set
            {
                // Activation is ignored while suspended, but deactivation always goes through.
                if (IsSuspended & value)
                {
                    return;
                }
                Enable(value);
                _active = value;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            _show.OnPress += () => SetState(false);
            _hide.OnPress += () => SetState(true);
            // This runs before any SetActive, so the panel starts hidden if nothing is selected.
            SetEnabled(true);
        }

        private void Enable(bool value)
        {
            if (value)
            {
                SetEnabled(true);
                SelectionManager.Instance.OnSelect += OnSelectionChanged;
                SelectionManager.Instance.OnDeselect += OnSelectionChanged;
                Singleton<ICommandManager>.Instance.OnCommandExecuted += OnCommandChanged;
                Singleton<ICommandManager>.Instance.OnCommandUndo += OnCommandChanged;
            }
            else
            {
                SetEnabled(false);
                SelectionManager.Instance.OnSelect -= OnSelectionChanged;
                SelectionManager.Instance.OnDeselect -= OnSelectionChanged;
                Singleton<ICommandManager>.Instance.OnCommandExecuted -= OnCommandChanged;
                Singleton<ICommandManager>.Instance.OnCommandUndo -= OnCommandChanged;
            }
        }

        private void OnSelectionChanged(ComponentScript component)
        {
            SetEnabled();
        }

        private void OnCommandChanged(Command command)
        {
            CheckSelectionState();
        }

        protected override void OnSuspension(bool enable)
        {
            // Only a false argument while active turns the tool off; a true argument does nothing
            // here.
            if (!enable && _active)
            {
                SetActive = false;
            }
        }

        private void CheckSelectionState()
        {
            if (SelectionManager.Instance.NothingSelected)
            {
                SetEnabled(false);
            }
            else
            {
                // Only the first selected object is checked, so a mixed selection follows that one
                // object.
                SetVisual(SelectionManager.Instance.First().gameObject.activeSelf);
            }
        }

        private void SetState(bool state)
        {
            if (SelectionManager.Instance.NothingSelected)
            {
                return;
            }

            // The hide button passes true and the show button passes false. The command is
            // executed here and then handed to the command manager.
            ShowHideCommand command = new ShowHideCommand(SelectionManager.Instance.SelectedObjectsID, state);
            command.Execute();
            Singleton<ICommandManager>.Instance.ExecuteCommand(command);

            SetVisual(state);
        }

        private void SetVisual(bool state)
        {
            // A true state shows the show button and hides the hide button; false does the
            // opposite.
            if (state)
            {
                _hide.gameObject.SetActive(false);
                _show.gameObject.SetActive(true);
            }
            else
            {
                _hide.gameObject.SetActive(true);
                _show.gameObject.SetActive(false);
            }
        }

        private void SetEnabled(bool state = true)
        {
            // The default of true means a call without an argument just re-checks the selection.
            if (SelectionManager.Instance.NothingSelected || !state)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(true);
                CheckSelectionState();
            }
        }
    }
}
