using MellaRix.Data.Import;
using MellaRix.Selection;
using UnityEngine;

namespace MellaRix.Tools.Duplicate
{
    /// <summary>
    /// A managing class to instantiate and start manage the duplicate tool
    /// </summary>
    public class DuplicateManager : Singleton<DuplicateManager>
    {
        /// <summary>
        /// The instance of the current duplicate tool
        /// </summary>
        private DuplicateTool _tool;

        /// <summary>
        /// Attaches the "import succeed" function to the action of
        /// ImportSucceed of the ModelImportBase
        /// </summary>
        private void Start()
        {
            // The tool is looked up only after a model import succeeds, so Duplicate before that
            // finds _tool null.
            ModelImportBase.Instance.OnImportSucceed += ImportSucceed;
        }

        /// <summary>
        /// When importing was succesfull instantiate the duplicate tool
        /// </summary>
        /// <param name="scene"> The scene of the import</param>
        private void ImportSucceed(ISceneScript scene)
        {
            Instantiate();
        }

        /// <summary>
        /// Finds added duplicate tool in child components and instantiates the tool
        /// Executed upon ImportSucceed
        /// </summary>
        private void Instantiate()
        {
            // must be on true, since object is inactive when initialized
            _tool = gameObject.GetComponentInChildren<DuplicateTool>(true);
            // Throws if no DuplicateTool child exists.
            _tool.Instantiate(this);
        }

        /// <summary>
        /// calls activate in tool which will execute tool functionality
        /// </summary>
        public void Duplicate()
        {
            _tool.Activate();
        }
    }
}
