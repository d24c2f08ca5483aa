/*
 * Finds the child ResetTool after each successful import and exposes ResetActive; calling
 * ResetActive before the first import finds _tool null.
 */
using MellaRix.Data.Import;
using UnityEngine;

namespace MellaRix.Tools.Reset
{
    public class ResetToolManager : Singleton<ResetToolManager>
    {
        private ResetTool _tool;

        private void Start()
        {
            ModelImportBase.Instance.OnImportSucceed += ImportSucceed;
        }

        private void ImportSucceed(ISceneScript scene)
        {
            Instantiate();
        }

        private void Instantiate()
        {
            // Passing true also finds a ResetTool on an inactive child.
            _tool = gameObject.GetComponentInChildren<ResetTool>(true);
            _tool.Instantiate(this);
        }

        public void ResetActive()
        {
            _tool.Activate();
        }
    }
}
