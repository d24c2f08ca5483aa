using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Isolation;
using MellaRix.Selection;

namespace MellaRix.Tools.Isolation
{
    /// <summary>
    /// The tool of <see cref="IsolationManager"/>: activating it isolates the selected subtrees
    /// (each top selected component once), deactivating it releases the isolations that the
    /// selection covers.
    /// </summary>
    public class IsolationTool : CCTool
    {
        private IsolationManager _isolationManager;

        /// <summary>Must be called before use.</summary>
        public void Initialize(IsolationManager isolationManager)
        {
            _isolationManager = isolationManager;
        }

        public override void Activate()
        {
            base.Activate();
            if (_isolationManager == null || SelectionManager.Instance.NothingSelected) return;

            foreach (ComponentScript component in SelectionManager.Instance.SelectedObjects.ToArray())
            {
                if (SelectionManager.Instance.IsParentSelected(component) || _isolationManager.IsIsolated(component)) continue;
                _isolationManager.OnIsolation(component.AssemblyID, true);
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
            if (_isolationManager == null) return;
            _isolationManager.RemoveIsolated();
        }
    }
}
