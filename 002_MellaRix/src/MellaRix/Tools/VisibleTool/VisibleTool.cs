/*
 * Tool that hides or shows the current selection by issuing a ShowHideCommand through the command
 * manager, so the change can be undone. With nothing selected it does nothing.
 */
using UnityEngine;
using MellaRix.Data.Import;
using MellaRix.Selection;

namespace MellaRix.Tools.VisibleTool {
    public class VisibleTool : CCTool {
        private VisibleToolManager _toolManager;

        public void Instantiate(VisibleToolManager toolManager) {
            _toolManager = toolManager;
        }

        public void SetState(bool newState) {
            if (SelectionManager.Instance.NothingSelected) {
                return;
            }
            var command = new ShowHideCommand(SelectionManager.Instance.SelectedObjectsID, newState);
            ICommandManager.Instance.ExecuteCommand(command);
        }

        public void ShowAll() {
        }
    }
}
