using MellaRix.Selection;

namespace MellaRix.Tools.Duplicate
{
    /// <summary>
    /// Duplicates selected component/assembly
    /// </summary>
    public class DuplicateTool : CCTool
    {
        /// <summary>
        /// Manager handling instancing of this tool
        /// </summary>
        private DuplicateManager _dplicateManager;

        /// <summary>
        /// Instantiates tool with given manager
        /// </summary>
        /// <param name="dplicateManager">given manager</param>
        public void Instantiate(DuplicateManager dplicateManager)
        {
            _dplicateManager = dplicateManager;
        }

        /// <summary>
        /// Executes command that duplicates selected components
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            // With an empty selection the tool turns itself off again at once, so it never stays
            // active with nothing to duplicate.
            if (SelectionManager.Instance.SelectedObjectsID.Count > 0)
            {
                // A failing duplicate command is logged instead of thrown, and the tool stays
                // active.
                try
                {
                    if (!SelectionManager.Instance.NothingSelected)
                    {
                        var duplicateCommand =
                            new DuplicateCommand(SelectionManager.Instance.SelectedObjectsID);
                        Singleton<ICommandManager>.Instance.ExecuteCommand(duplicateCommand);
                    }
                }
                catch (System.Exception e)
                {
                    CCLogger.LogError(e);
                }
            }
            else {
                Deactivate();
                return;
            }
        }
    }
}
