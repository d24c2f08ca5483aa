/*
 * Turns the current selection into a DeleteComponentCommand and runs it through the command
 * manager, so deletion can be undone. It does nothing when nothing is selected.
 */
using MellaRix.Selection;

namespace MellaRix.Tools
{
    public class DeleteComponentTool : CCTool
    {
        private DeleteComponentManager _toolManager;

        public void Instantiate(DeleteComponentManager toolManager)
        {
            _toolManager = toolManager;
        }

        public void DeleteComponents()
        {
            if (SelectionManager.Instance.NothingSelected)
            {
                return;
            }

            DeleteComponentCommand command = new DeleteComponentCommand(SelectionManager.Instance.SelectedObjectsID);

            Singleton<ICommandManager>.Instance.ExecuteCommand(command);
        }
    }
}
