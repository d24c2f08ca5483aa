/*
 * Wraps the IDs of the current selection in a GroupComponentsCommand and passes it to the command
 * manager for execution. If nothing is selected, no command is created.
 */
using UnityEngine;
using MellaRix.Selection;

namespace MellaRix.Tools
{
    public class GroupComponentsTool : CCTool
    {
        /// <summary>
        /// Initializes the tool.
        /// </summary>
        /// <param name="toolManager">Instance of the GroupComponentsManager.</param>
        public void Instantiate(GroupComponentsManager toolManager)
        {
            // The manager is only stored here; no method in this class reads it.
            _toolManager = toolManager;
        }

        /// <summary>
        /// Adds selected objects to group.
        /// </summary>
        public void GroupComponents()
        {
            if (SelectionManager.Instance.NothingSelected)
            {
                return;
            }
            Debug.Log("GroupComponents");
            GroupComponentsCommand groupComponentsCommand = new GroupComponentsCommand(SelectionManager.Instance.SelectedObjectsID);
            // The grouping goes through the command manager rather than being applied directly.
            ICommandManager.Instance.ExecuteCommand(groupComponentsCommand);
        }

        private GroupComponentsManager _toolManager;
    }
}
