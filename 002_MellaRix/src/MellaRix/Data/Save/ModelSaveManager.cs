/*
 * Reacts to its own save events by suspending the selection tool and suppressing the user menu
 * while a save runs. Both success and failure release the two again. Start subscribes the
 * handlers, so events raised before Start only reach other subscribers.
 */
using MellaRix.Tools.SelectionTool;
using MellaRix.UI;
using System;

namespace MellaRix.Data.Save
{
    public class ModelSaveManager : Singleton<ModelSaveManager>
    {
        public Action<Exception> OnSaveFailed = x => { };
        public Action OnSaveSucceed = () => { };
        public Action OnSaveStarted = () => {}; 
        
        private void Start()
        {
            OnSaveSucceed += SaveSucceed;
            OnSaveFailed += SaveFailed;
            OnSaveStarted += SaveStart;
        }
        
        private void SaveStart()
        {
            // This object is passed as the suspension key, so EndSuspension in both outcome
            // handlers must use the same instance.
            SelectionToolManager.Instance.BeginSuspension(this);
            UserMenuSuppress.MenuIsSuppressedBy(MenuSuppressType.SaveProcess);
        }
        
        private void SaveSucceed()
        {
            SelectionToolManager.Instance.EndSuspension(this);
            UserMenuSuppress.MenuIsNotSuppressedBy(MenuSuppressType.SaveProcess);
        }
        
        private void SaveFailed(Exception x)
        {
            SelectionToolManager.Instance.EndSuspension(this);
            UserMenuSuppress.MenuIsNotSuppressedBy(MenuSuppressType.SaveProcess);
        }
    }
}
