/*
 * One-shot tool: activating it sends a ResetCommand for the selected IDs. Any exception is logged,
 * and the finally block always deactivates the tool again.
 */
using System;
using MellaRix.Networking;
using MellaRix.Selection;

namespace MellaRix.Tools.Reset
{
    public class ResetTool : CCTool
    {
        private ResetToolManager _resetManager;

        /// <summary>
        /// Called by ResetToolManager after each import.
        /// </summary>
        public void Instantiate(ResetToolManager resetManager)
        {
            _resetManager = resetManager;
        }

        public override void Activate()
        {
            try
            {
                base.Activate();

                // With an empty selection no command is sent, but the tool still deactivates.
                if (!SelectionManager.Instance.NothingSelected)
                {
                    ResetCommand command = new ResetCommand(SelectionManager.Instance.SelectedObjectsID);
                    ICommandManager.Instance.ExecuteCommand(command);
                }
            }
            catch(Exception e)
            {
                CCLogger.LogError(e);
            }
            finally
            {
                // Runs even after an exception.
                Deactivate();
            }
        }
    }
}
