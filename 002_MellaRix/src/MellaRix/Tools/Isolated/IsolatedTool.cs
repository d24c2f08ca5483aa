/*
 * Turns the current selection into IsolatedCommand executions. Activate isolates and Deactivate
 * deisolates, using the split computed by IsolatedManager.GetCorrectComponents. When isolating, it
 * first deisolates isolated descendants of the selected parents in a separate command. With
 * nothing selected, no command is sent.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.LayerManagement;
using MellaRix.Selection;
using UnityEngine;

namespace MellaRix.Tools.Isolated
{
    public class IsolatedTool : CCTool
    {
        public override void Activate()
        {
            base.Activate();
            SetState(true);
        }

        public override void Deactivate()
        {
            base.Deactivate();
            SetState(false);
        }

        public void SetState(bool enable)
        {
            if (SelectionManager.Instance.NothingSelected) return;

            List<int> toIsolatedComponents;
            List<int> toDeisolatedComponents;

            toIsolatedComponents = IsolatedManager.Instance.GetCorrectComponents(enable, out toDeisolatedComponents);

            // The deisolation command runs before the isolation command, and the two are separate
            // commands.
            if (enable)
                SetState(toDeisolatedComponents, !enable);

            SetState(toIsolatedComponents, enable);
        }

        public void SetState( List<int> toIsolatedComponents, bool enable)
        {
            // An empty list produces no command.
            if (toIsolatedComponents.Count > 0)
            {
                IsolatedCommand isolatedCommand = new IsolatedCommand(toIsolatedComponents, enable);
                ICommandManager.Instance.ExecuteCommand(isolatedCommand);
            }
        }
    }
}
