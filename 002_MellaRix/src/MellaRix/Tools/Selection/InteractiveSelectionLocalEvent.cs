using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Moduls.MTM;
using MellaRix.Selection;
using MellaRix.Tools.Grab;
using MellaRix.Tools.Graspable;
using MellaRix.Tools.PinchMovement;
using MellaRix.Tools.Scaling;
using MellaRix.Tools.SelectionTool;
using MellaRix.UI;
using MellaRix.UI.HandMenu;


namespace MellaRix.Tools.Selection
{
    /// <summary>
    /// Decides whether hand (interactive) and pointer (remote) selection may run, from which other
    /// tools are active.
    /// </summary>
    public class InteractiveSelectionLocalEvent : Singleton<InteractiveSelectionLocalEvent>
    {
        /// <summary>
        /// Handlers start as no-op lambdas so invoking them never needs a null check.
        /// </summary>
        public System.Action<bool> OnEnableInteractiveSelection = x => { };
        public System.Action<bool> OnEnableRemoteSelection = x => { };
        public System.Action<bool> OnLeftInteractive = x => { };
        public System.Action<bool> OnRightInteractive = x => { };

        public bool EnableInteractiveSelection;
        public bool EnableRemoteSelection;

        public bool LeftInteractive;
        public bool RightInteractive;

        // Start is called before the first frame update
        void Start()
        {
            OnEnableInteractiveSelection += x => { EnableInteractiveSelection = x; };
            OnEnableRemoteSelection += x => { };

            OnLeftInteractive += CheckingSelectionLeft;
            OnRightInteractive += CheckingSelectionRight;

            // Grab and pinch movement toggles recompute both selection modes.
            GrabToolManager.Instance.OnToolEnable += x => UpdateSelection();
            PinchMovementManager.Instance.OnToolEnable += x => UpdateSelection();
        }

        public void UpdateSelection()
        {
            ActiveInteractiveSelection();
            ActiveRemoteSelection();
        }

        private void CheckingSelectionRight(bool enable)
        {
            RightInteractive = enable;
            UpdateRemoteSelection();
        }

        private void CheckingSelectionLeft(bool enable)
        {
            LeftInteractive = enable;
            UpdateRemoteSelection();
        }

        private void UpdateRemoteSelection()
        {
            // Either hand being interactive suspends remote selection; the IsSuspendedBy checks
            // keep a begin and end paired once per suspension.
            if (LeftInteractive || RightInteractive)
            {
                if(!RemoteSelection.Instance.IsSuspendedBy(this))
                    RemoteSelection.Instance.BeginSuspension(this);
            }
            else
            {
                if(RemoteSelection.Instance.IsSuspendedBy(this)) 
                    RemoteSelection.Instance.EndSuspension(this);
            }
        }

        private void ActiveInteractiveSelection()
        {
            bool activeTool = CheckAuthorizationInteractiveSelection();
            InteractiveSelection.Instance.SetActive = activeTool;
        }

        private void ActiveRemoteSelection()
        {
            bool activeTool = CheckAuthorizationRemoteSelection();
            RemoteSelection.Instance.SetActive = activeTool;
        }

        /// <summary>
        /// Interactive selection is allowed only when no listed check vetoes it; grab and pinch
        /// tools do not block it.
        /// </summary>
        private bool CheckAuthorizationInteractiveSelection()
        {
            if (UserPermissions.IsFocusHand) // Check if selectionTool is disabled -> Disabled in Assisted Mode
                return false;

            if (SelectionToolManager.Instance.CurrentSelectionType != SelectionType.Selection) // Check if selectionTool is active -> RightHandMenu Tools
                return false;

            if (GraspableManager.Instance.IsToolActive) // Check if GraspableTool is active
                return false;

            if (ScalingManager.Instance.GetScalingTool().IsActive) // Check if ScalingTool is active
                return false;

            // With the MTM module active, hand selection stays available only while the MTM grab
            // button is toggled.
            if (MTMManager.Instance.IsModulActive
                && !HandMenuManager.Instance.GetButtonBase(HandMenuTypes.MTM, HandMenuButtonTypes.MTMGrab, out _).IsToggled)
                return false; // Check if MTM Modul is active and MTM grab is not toggled

            return true;
        }

        /// <summary>
        /// Remote selection is stricter: any active movement, grab, scaling, graspable tool or the
        /// MTM module disables it.
        /// </summary>
        private bool CheckAuthorizationRemoteSelection()
        {
            if (UserPermissions.IsFocusHand) // Check if selectionTool is disabled -> Disabled in Assisted Mode
                return false;

            if (SelectionToolManager.Instance.CurrentSelectionType != SelectionType.Selection) // Check if selectionTool is active -> RightHandMenu Tools
                return false;

            if (PinchMovementManager.Instance.Active) // Check if pinchMovement is active
                return false;

            if (GrabToolManager.Instance.IsToolActive) // Check if GrabTool is active
                return false;

            if (ScalingManager.Instance.GetScalingTool().IsActive) // Check if ScalingTool is active
                return false;

            if (GraspableManager.Instance.IsToolActive) // Check if GraspableTool is active
                return false;

            if (MTMManager.Instance.IsModulActive) // Check if MTM Modul is active
                return false;

            return true;
        }

        /// <summary>
        /// Recomputes only remote selection and leaves interactive selection unchanged.
        /// </summary>
        public void Refresh()
        {
            ActiveRemoteSelection();
        }
    }
}
