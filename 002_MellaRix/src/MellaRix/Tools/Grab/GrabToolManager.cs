using System;
using System.Collections.Generic;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Import;
using MellaRix.Selection;
using MellaRix.Tools;
using Leap.Unity.Interaction;
using UnityEngine;
using MellaRix.Networking;

namespace MellaRix.Tools.Grab
{
    /// <summary>
    /// Manager for the grab-component.
    /// Gets called when entering/leaving the Grab-Tool,
    /// Installs the selected components as grabable
    /// </summary>
    public class GrabToolManager : Singleton<GrabToolManager>
    {
        /// <summary>
        /// The grab tool.
        /// </summary>
        public CCTool GrabTool
        {
            get;
            set;
        }

        /// <summary>
        /// The interaction behaviours that are currently un-anchored (dynamic).
        /// </summary>
        private HashSet<InteractionBehaviour> _dynamicObjects;

        /// <summary>
        /// Event that represents a dynamic pendant becoming active.
        /// </summary>
        public event System.Action<GameObject> OnBecameDynamic = (GameObject x) => { };

        /// <summary>
        /// Event that represents a dynamic pendant becoming deactive.
        /// </summary>
        public event System.Action<GameObject> OnBecameStatic = (GameObject x) => { };

        /// <summary>
        /// Event for when a component gets grabbed. Second parameter is left-value,
        /// if left controller was used.
        /// </summary>
        public System.Action<ComponentScript, bool> OnGrabComponent = (ComponentScript a, bool b) => { };

        /// <summary>
        /// Event that is triggered whenever the hand, that has grabbed a component,
        /// started to stay and move this component. This is continously triggered and
        /// executed until the MovementHandler is disabled. Can be used to realtime update 
        /// components to all network clients to update the component
        /// </summary>
        public System.Action<ComponentScript, InteractionController> OnGrabStay =
            (ComponentScript a, InteractionController b) => { };

        /// <summary>
        /// Event for when a component gets released.
        /// </summary>
        public System.Action<ComponentScript> OnReleaseComponent = (ComponentScript a) => { };

        /// <summary>
        /// Event for when a tool gets toggled.
        /// </summary>
        public System.Action<bool> OnToolEnable = (bool x) => { };

        /// <summary>
        /// The grab tool script.
        /// </summary>
        private GrabTool _grabTool;

        /// <summary>
        /// The grab tool prefab.
        /// </summary>
        public GameObject GrabToolPrefab;

        /// <summary>
        /// Gets a value indicating whether this instance is grabbing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is grabbing; otherwise, <c>false</c>.
        /// </value>
        public bool IsToolActive
        {
            get
            {
                if (_grabTool == null)
                {
                    return false;
                }

                return _grabTool.IsActive;
            }
        }

        /// <summary>
        /// Determines whether an Object is grasped.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if an object is grasped; otherwise, <c>false</c>.
        /// </returns>
        public bool IsObjectGrasped()
        {
            if (_grabTool == null)
            {
                return false;
            }

            return _grabTool.IsObjectGrasped;
        }

        /// <summary>
        /// Awakes this manager.
        /// </summary>
        private void Awake()
        {
            base.Awake();
            _dynamicObjects = new HashSet<InteractionBehaviour>();
            // The tool is created through the network manager as a networked object; it is used
            // only once the callback has run, and until then _grabTool stays null.
            NetworkManager.Instance.Instantiate((GameObject go) =>
            {
                _grabTool = go.GetComponent<GrabTool>();
                ToolsManager.Instance.AddTool(ToolType.Grab, _grabTool);

                _grabTool.OnActivated += () => { OnToolEnable(true); };
                _grabTool.OnDeactivated += () => { OnToolEnable(false); };

                // Gives the tool its manager back so it can register interaction behaviours and
                // raise grab events.
                _grabTool.Instantiate(this);
            }, GrabToolPrefab.name, Vector3.zero, Quaternion.identity);
        }

        /// <summary>
        /// Activates the grab tool.
        /// </summary>
        public void ActiveGrabTool()
        {
            // Activate is called only on a change of state, so the tool's subscriptions are never
            // added twice.
            if (IsToolActive)
            {
                return;
            }

            _grabTool.Activate();
        }

        /// <summary>
        /// Deactivates the grab tool.
        /// </summary>
        public void DeactiveGrabTool()
        {
            if (!IsToolActive)
            {
                return;
            }

            _grabTool.Deactivate();
        }

        /// <summary>
        /// Registers the interaction behaviour of a component.
        /// </summary>
        /// <param name="interactionBehaviour">The interaction behaviour.</param>
        public void RegisterInteractionBehaviour(InteractionBehaviour interactionBehaviour)
        {
            // The lambda is never removed, so registering the same behaviour again adds another
            // handler; the set check keeps OnBecameDynamic from firing twice.
            interactionBehaviour.OnGraspBegin += () => { this.OnGraspBegin(interactionBehaviour); };
        }

        /// <summary>
        /// Calls delegate if the given object became dynamic.
        /// </summary>
        private void OnGraspBegin(InteractionBehaviour intObj)
        {
            // OnBecameDynamic fires only on the first grasp since the behaviour was registered.
            if (!_dynamicObjects.Contains(intObj))
            {
                _dynamicObjects.Add(intObj);
                OnBecameDynamic(intObj.gameObject);
            }
        }

        /// <summary>
        /// Unregisters the interaction behaviour of a component.
        /// </summary>
        /// <param name="interactionBehaviour">The interaction behaviour.</param>
        public void UnregisterInteractionBehaviour(InteractionBehaviour interactionBehaviour)
        {
            // OnBecameStatic fires only for behaviours that became dynamic, keeping the two events
            // paired.
            if (_dynamicObjects.Contains(interactionBehaviour))
            {
                _dynamicObjects.Remove(interactionBehaviour);
                OnBecameStatic(interactionBehaviour.gameObject);
            }
        }
    }
}
