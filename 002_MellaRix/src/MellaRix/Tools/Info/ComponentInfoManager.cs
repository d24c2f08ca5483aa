using UnityEngine;

namespace MellaRix.Tools.Info
{
    /// <summary>
    /// Gives the UI access to the dimensions tool, which is wired up only after a model import
    /// succeeds.
    /// </summary>
    public class ComponentInfoManager : Singleton<ComponentInfoManager>
    {
        private InfoDimensionsTool _tool;

        void Start()
        {
            _tool = GetComponentInChildren<InfoDimensionsTool>();
            
            MellaRix.Data.Import.ModelImportBase.Instance.OnImportSucceed += ImportSucceed;
        }

        /// <summary>
        /// Runs again on every import, and each call adds further selection and mode-switch
        /// handlers.
        /// </summary>
        private void ImportSucceed(ISceneScript scene)
        {
            _tool.Instantiate(this);
        }

        /// <summary>
        /// This function will call Active() function in InfoDimensionstool if not already active.
        /// </summary>
        public void DimensionsToolActive()
        {
            if (_tool.IsActive)
            {
                return;
            }
            _tool.Active();
        }

        /// <summary>
        /// This function will call Deactive() function in InfoDimensionstool if active.
        /// </summary>
        public void DimensionsToolDeactive()
        {
            if (!_tool.IsActive)
            {
                return;
            }
            _tool.Deactive();
        }
    }
}
