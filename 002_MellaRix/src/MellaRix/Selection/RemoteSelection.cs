/*
 * Turns per-hand remote selection pointers on and off. The hands to serve are read from the
 * serialized pointer flags in Awake. Pointers are created only once the assembly tree has finished
 * building, and until then the Initialized flag makes every refresh do nothing. Each change to the
 * active flag or to the suspension state reruns UpdateRS, which asks CanRemoteSelect for each
 * hand. That check combines the active flag, suspension, initialization, the current hand state
 * and the user's permissions. Switching to desktop mode, or a module change for a non-admin user,
 * turns the feature off.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Moduls;
using MellaRix.Tools;
using MellaRix.Tools.Selection;
using MellaRix.UI;
using MellaRix.User;
using MellaRix.XRMode;
using Leap.Unity.Attributes;
using UnityEngine;

namespace MellaRix.Selection
{
    public class RemoteSelection : Singleton<RemoteSelection>
    {
        /// <summary>
        /// Master switch written only through SetActive. While it is false, CanRemoteSelect returns
        /// false for every hand, whatever the hand state.
        /// </summary>
        private bool _active = true;
        
        [Tooltip("The selection prefab instantiated at runtime")]
        [SerializeField] private GameObject _remoteSelectionPrefab;
        
        /// <summary>
        /// Setting this true/false enables or disables the feature of remote selection with
        /// immediate interactive selection invocation upon remote pointing.
        /// </summary>
        public bool SetActive
        {
            set
            {
                // The event is raised before the flag is stored and the pointers are refreshed, so
                // listeners run while _active still holds the previous value.
                Singleton<InteractiveSelectionLocalEvent>.Instance.OnEnableRemoteSelection.Invoke(value);
                _active = value;
                UpdateRS();
            }
        }
        
        [Tooltip("Choosing a Pointer hand.")]
        [SerializeField] [EnumFlags]
        private PointerType _type = PointerType.RightHand;
        public PointerType ActivePointerType { get => _type; private set {} }

        /// <summary>
        /// Keyed by hand and filled only by CreatePointer. EnablePointer and DisablePointer skip
        /// hands with no entry, so refreshes before creation touch nothing.
        /// </summary>
        private Dictionary<Chirality, RemoteSelectionPointer> _remoteSelectionPointers = new Dictionary<Chirality, RemoteSelectionPointer>();

        private bool Initialized { get; set; }

        /// <summary>
        /// Holds at most one entry per hand, in the order Left then Right. For example, the default
        /// RightHand gives [Right], and LeftHand|RightHand gives [Left, Right].
        /// </summary>
        private List<Chirality> _chiralities = new List<Chirality>(2);
        
        // Suspends the RemoteSelection while the UI is active
        public override bool IsSuspended
        {
            get { return base.IsSuspended; }

            protected set
            {
                // Storing the base state first means the UpdateRS call that follows already sees
                // the new suspension value in CanRemoteSelect.
                base.IsSuspended = value;
                UpdateRS();
            }
        }

        private void Awake()
        {
            base.Awake();
            // HasFlag tests each hand separately, so a flags value with both bits set yields two
            // pointers.
            if (_type.HasFlag(PointerType.LeftHand))
            {
                _chiralities.Add(Chirality.Left);
            }

            if (_type.HasFlag(PointerType.RightHand))
            {
                _chiralities.Add(Chirality.Right);
            }

            Initialized = false;
            
            // These three subscriptions are how the component learns when to create pointers, when
            // a module changes and when desktop mode starts.
            Singleton<AssemblyTreeDesktop>.Instance.OnFinishedAssemblyTree += OnFinishedAssemblyTree;
            Singleton<ModulManager>.Instance.OnModuleChanged += UpdateModulConfiguration;
            Singleton<XRManager>.Instance.OnSwitchToDesktopMode += SwitchToDesktopMode;
        }

        private void SwitchToDesktopMode()
        {
            SetActive = false;
        }

        private void OnFinishedAssemblyTree()
        {
            // The dictionary is replaced before creation because Dictionary.Add in CreatePointer
            // throws on a hand that is already present. Initialized is set first so later
            // refreshes are no longer skipped.
            _remoteSelectionPointers = new Dictionary<Chirality, RemoteSelectionPointer>();
            Initialized = true;
            InstantiatePointers();
            // Unsubscribing here means pointers are created only for the first completed assembly
            // tree.
            Singleton<AssemblyTreeDesktop>.Instance.OnFinishedAssemblyTree -= OnFinishedAssemblyTree;
        }

        /// <summary>
        /// Deactivates the remote selection on module change, unless the user is an admin.
        /// </summary>
        /// <param name="module"></param>
        private void UpdateModulConfiguration(ModuleElement module) 
        {
            // Admin users keep their current setting across module changes; for everyone else,
            // each module change turns the feature off.
            if (!UserPermissions.IsAdmin)
                SetActive = false;
        }
        
        private void UpdateRS()
        {
            if (!Initialized) return;
            
            // Each listed hand is re-evaluated independently, so one pointer can be active while
            // the other is not.
            foreach (Chirality chirality in _chiralities)
            {
                UpdateSelectability(chirality);
            }
        }
        
        private void UpdateSelectability(Chirality chirality)
        {
            if (CanRemoteSelect(chirality))
            {
                EnablePointer(chirality);
            }
            else
            {
                DisablePointer(chirality);
            }
        }

        public bool CanRemoteSelect(Chirality chirality)
        {
            // we disallow remote selection if the feature has been deliberately decativated in the developer menu
            if (!_active) return false;
            
            // The cheap flag checks run before the hand state is fetched from UserManager.
            if (IsSuspended) return false;

            if (!Initialized) return false;

            return PermissionForRemoteSelection(Singleton<UserManager>.Instance.HandStateScript.GetHandState(chirality));
        }

        private void Update()
        {
        }

        private bool PermissionForRemoteSelection(StateBase state)
        {
            // Check in which cases remote selection is allowed and disallowed.
            return !state.IsHoveringUI && !state.IsFacingCamera && !state.IsInteractiveSelecting && state.IsTracked &&
                   state.IsStable && UserPermissions.IsAdmin && !UserPermissions.IsLicenseFree;
        }

        private void InstantiatePointers()
        {
            foreach (Chirality chirality in _chiralities)
            {
                CreatePointer(chirality);
            }
        }

        private void CreatePointer(Chirality chirality)
        {
            // The chirality is written onto the prefab's component before Instantiate, so the
            // clone starts with it. The prefab asset itself keeps whichever hand was assigned
            // last.
            _remoteSelectionPrefab.GetComponent<RemoteSelectionPointer>().Chirality = chirality;
            var obj = Instantiate(_remoteSelectionPrefab);
            obj.name = "Remote Selection: " + chirality.ToString();
            // The pointer is parented under this object, so it lives in this object's hierarchy.
            obj.transform.SetParent(transform);
            var rsp = obj.GetComponent<RemoteSelectionPointer>();
            _remoteSelectionPointers.Add(chirality, rsp);
        }
        
        private void EnablePointer(Chirality chirality)
        {
            if (_remoteSelectionPointers.TryGetValue(chirality, out var remoteSelectionPointer))
            {
                remoteSelectionPointer.Activate();
            }
        }
        
        private void DisablePointer(Chirality chirality)
        {
            if (_remoteSelectionPointers.TryGetValue(chirality, out var remoteSelectionPointer))
            {
                remoteSelectionPointer.Deactivate();
            }
        }
    }
}
