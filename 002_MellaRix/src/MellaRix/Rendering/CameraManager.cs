/*
 * Applies camera configurations, each registered once per concrete type, to the PC and VR main
 * cameras. Exclusive configurations stack in a linked list: only the front one is applied, and the
 * ones below wait until those above are removed. Non-exclusive configurations sit in a set and are
 * applied on top. A joined list of the active configurations is rebuilt lazily after any change.
 * The manager also keeps the visible layer masks and reapplies all active configurations when a
 * layer is shown or hidden. A configuration must be registered before it can be activated or
 * deactivated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MellaRix.Configuration;
using MellaRix.XRMode;
using UnityEngine;

namespace MellaRix.Rendering
{
    /// <summary>
    /// Manages the pipeline of camera configurations.
    /// </summary>
    public class CameraManager : Singleton<CameraManager>
    {
        /// <summary>
        /// Built on first use from the two main-camera singletons and never rebuilt. Whatever those
        /// instances were at that moment stays in the list.
        /// </summary>
        private List<ICamera> _registeredCameras;
        /// <summary>
        /// Set by every add or remove so ActiveCameraConfigurations rebuilds on its next read. It
        /// starts false because the empty cached list already matches the empty state.
        /// </summary>
        private bool _joinedConfigDirty = false;

        public Camera Active
        {
            get
            {
                // In XR mode the VR main camera is returned, otherwise the PC one. The result is
                // null when the singleton or its Camera is missing.
                if (XRManager.Instance.CurrentMode == XRManager.Mode.XR)
                {
                    if (Singleton<MainCamera<VRCamera>>.Instance == null ||
                    Singleton<MainCamera<VRCamera>>.Instance.Camera == null)
                    {
                        return null;
                    }
                    return Singleton<MainCamera<VRCamera>>.Instance.Camera;
                }
                if (Singleton<MainCamera<PCCamera>>.Instance == null ||
                    Singleton<MainCamera<PCCamera>>.Instance.Camera == null)
                {
                    return null;
                }
                return Singleton<MainCamera<PCCamera>>.Instance.Camera;
            }
        }

        /// <summary>
        /// Both events start as empty lambdas, so they can be invoked without a null check even
        /// with no subscribers.
        /// </summary>
        public Action<CameraConfiguration> OnConfigurationAdded = (x) => { };
        public Action<CameraConfiguration> OnConfigurationRemoved = (x) => { };

        /// <summary>
        /// The front node is the exclusive configuration currently applied. Activating the same one
        /// twice adds it twice, and one deactivation removes only its first node.
        /// </summary>
        private LinkedList<CameraConfiguration> _cameraConfigList = new LinkedList<CameraConfiguration>();
        private HashSet<CameraConfiguration> _cameraConfigListNonExclusive = new HashSet<CameraConfiguration>();
        private List<CameraConfiguration> _joinedConfigList = new List<CameraConfiguration>();

        public Action OnVisibleLayersChanged = () => { };

        private List<ICamera> RegisteredCameras
        {
            get
            {
                if (_registeredCameras == null)
                {
                    _registeredCameras = new List<ICamera>() {
                        Singleton<MainCamera<PCCamera>>.Instance,
                        Singleton<MainCamera<VRCamera>>.Instance,
                    };
                }
                return _registeredCameras;
            }
        }

        /// <summary>
        /// A list of exclusive camera configurations. The most recently added configuration takes priority.
        /// </summary>
        public LinkedList<CameraConfiguration> CameraConfigList => _cameraConfigList;
        /// <summary>
        /// A hashset of non exclusive camera configurations.
        /// </summary>
        public HashSet<CameraConfiguration> CameraConfigListNonExclusive => _cameraConfigListNonExclusive;

        /// <summary>
        /// Joined list of exclusive and non-exclusive camera configurations.
        /// </summary>
        public List<CameraConfiguration> ActiveCameraConfigurations
        {
            get
            {
                if (_joinedConfigDirty)
                {
                    // Non-exclusive configurations come first and the current exclusive one is
                    // added last. A set {A, B} with stack [X, Y] yields A, B, X, in the set's
                    // enumeration order.
                    _joinedConfigList = _cameraConfigListNonExclusive.ToList();
                    CameraConfiguration exclusiveConfig = GetCurrentCameraConfiguration();
                    if (exclusiveConfig != null)
                    {
                        _joinedConfigList.Add(exclusiveConfig);
                    }
                    _joinedConfigDirty = false;
                }

                return _joinedConfigList;
            }
        }

        /// <summary>
        /// Keyed by the runtime type, so each concrete configuration type has exactly one instance.
        /// </summary>
        private Dictionary<Type, CameraConfiguration> _registeredConfigurations = new Dictionary<Type, CameraConfiguration>();

        /// <summary>
        /// LayerMask defining all CAD layers (CAD, Isolate, Outlined, etc.)
        /// </summary>
        public static LayerMask CADLayers
        {
            get
            {
                // Rebuilt from the layer names on every read.
                return LayerMaskUtility.Join((LayerMask)0, new int[] {
                LayerMask.NameToLayer("CAD"),
                LayerMask.NameToLayer("Isolate"),
                LayerMask.NameToLayer("Outlined"),
                LayerMask.NameToLayer("InteractionLayer"),
                LayerMask.NameToLayer("NoInteractionLayer"),
                LayerMask.NameToLayer("VisibilityCulled"),
                LayerMask.NameToLayer("OutlinedMesh"),
            });
            }
        }

        /// <summary>
        /// Defines all layers that are currently used for rendering.
        /// </summary>
        public LayerMask VisibleLayers { get; private set; }

        /// <summary>
        /// Defines the CAD layers that are currently used for rendering.
        /// </summary>
        public LayerMask VisibleCADLayers { get; private set; }

        /// <summary>
        /// Defines the CAD layers that are currently not used for rendering.
        /// </summary>
        public LayerMask HiddenCADLayers => VisibleCADLayers ^ CADLayers;

        private void Awake()
        {
            base.Awake();
            // ~0 sets every bit, so all layers start visible, and so do all CAD layers.
            VisibleLayers = ~0;
            VisibleCADLayers = CADLayers;
        }

        /// <summary>
        /// Add a CameraConfiguration to the list.
        /// </summary>
        public void RegisterConfiguration(CameraConfiguration cameraConfiguration)
        {
            // A second instance of an already registered type is rejected with a warning, and the
            // first stays in use.
            Type cameraConfigType = cameraConfiguration.GetType();
            if (_registeredConfigurations.ContainsKey(cameraConfigType))
            {
                CCLogger.LogWarning("Configuration of type " + cameraConfigType + " already registered");
                return;
            }

            _registeredConfigurations.Add(cameraConfigType, cameraConfiguration);
            for (int i = 0; i < RegisteredCameras.Count; i++)
            {
                // Each camera is initialized at registration, whether or not the configuration is
                // ever activated.
                cameraConfiguration.InitializeCamera(RegisteredCameras[i]);
            }
        }

        /// <summary>
        /// Activates the specified camera configuration on all cameras.
        /// </summary>
        public void ActivateConfiguration<T>() where T : CameraConfiguration
        {
            Type cameraConfigType = typeof(T);
            if (!_registeredConfigurations.ContainsKey(cameraConfigType))
            {
                CCLogger.LogWarning("Configuration of type " + cameraConfigType + " not registered");
                return;
            }

            // The lookup uses exactly typeof(T), so naming a base type doesn't find a registered
            // subclass.
            SetCameraConfiguration(_registeredConfigurations[cameraConfigType]);
        }

        public void DeactivateConfiguration<T>() where T : CameraConfiguration
        {
            Type cameraConfigType = typeof(T);
            if (!_registeredConfigurations.ContainsKey(cameraConfigType))
            {
                CCLogger.LogWarning("Configuration of type " + cameraConfigType + " not registered");
                return;
            }

            RemoveCameraConfiguration(_registeredConfigurations[cameraConfigType]);
        }

        /// <summary>
        /// Reads the joined list, which holds only the front exclusive configuration. Exclusive
        /// configurations buried below it report false. The `is T` test also matches subclasses of
        /// T.
        /// </summary>
        public bool IsConfigurationActive<T>() where T : CameraConfiguration
        {
            foreach (var conf in ActiveCameraConfigurations)
            {
                if (conf is T)
                {
                    return true;
                }
            }
            return false;
        }

        private void SetCameraConfiguration(CameraConfiguration configuration)
        {
            if (configuration.IsExclusive)
            {
                SetExclusive(configuration);
            }
            else
            {
                SetNonExclusive(configuration);
            }
            // The dirty flag is set and the event fired only after the cameras have been updated.
            _joinedConfigDirty = true;
            OnConfigurationAdded(configuration);
        }

        /// <summary>
        /// Sets the configuration on all cameras and replaces the current config with it.
        /// </summary>
        private void SetExclusive(CameraConfiguration configuration)
        {
            // De-initialize current
            if (_cameraConfigList.Count != 0)
            {
                // The previous front is removed from the cameras but stays in the list, so it is
                // reapplied once everything above it has been deactivated.
                CameraConfiguration currentConfig = _cameraConfigList.First.Value;
                RemoveConfigurationFromAllCameras(currentConfig);
            }

            _cameraConfigList.AddFirst(configuration);

            SetConfigurationOnAllCameras(configuration);
        }

        private void SetNonExclusive(CameraConfiguration configuration)
        {
            // NonExclusive Configs must not be initialized / de-initialized (they are applied on top of current camera config, e.g selection, dissection, vol render.)
            if (!_cameraConfigListNonExclusive.Contains(configuration))
            {
                // A configuration already in the set is still applied to the cameras again below.
                _cameraConfigListNonExclusive.Add(configuration);
            }

            SetConfigurationOnAllCameras(configuration);
        }

        private void RemoveCameraConfiguration(CameraConfiguration configuration)
        {
            if (configuration.IsExclusive)
            {
                RemoveExclusive(configuration);
            }
            else
            {
                RemoveNonExlcusive(configuration);
            }
            _joinedConfigDirty = true;
            OnConfigurationRemoved(configuration);
        }

        private void RemoveExclusive(CameraConfiguration configuration)
        {
            // Removal from the cameras runs even when this configuration isn't the front one.
            // Reapplying the new front afterwards restores the state it had set.
            RemoveConfigurationFromAllCameras(configuration);
            _cameraConfigList.Remove(configuration);

            if (_cameraConfigList.Count != 0)
            {
                // The next exclusive configuration in the stack takes over, if there is one.
                SetConfigurationOnAllCameras(_cameraConfigList.First.Value);
            }
        }

        private void RemoveNonExlcusive(CameraConfiguration configuration)
        {
            if (_cameraConfigListNonExclusive.Contains(configuration))
            {
                _cameraConfigListNonExclusive.Remove(configuration);
            }
            // Runs even if the configuration wasn't in the set.
            RemoveConfigurationFromAllCameras(configuration);
        }

        /// <summary>
        /// Refreshes all cameras.
        /// </summary>
        private void RefreshCameraConfigurations()
        {
            // Each active configuration is removed and applied again so it picks up the new
            // VisibleLayers and VisibleCADLayers values. Non-exclusive ones go first, then the
            // exclusive one.
            for (int i = 0; i < ActiveCameraConfigurations.Count; i++)
            {
                RemoveConfigurationFromAllCameras(ActiveCameraConfigurations[i]);
                SetConfigurationOnAllCameras(ActiveCameraConfigurations[i]);
            }
        }

        private void SetConfigurationOnAllCameras(CameraConfiguration configuration)
        {
            for (int i = 0; i < RegisteredCameras.Count; i++)
            {
                configuration.SetConfigurationOnCamera(RegisteredCameras[i]);
            }
        }

        private void RemoveConfigurationFromAllCameras(CameraConfiguration configuration)
        {
            for (int i = 0; i < RegisteredCameras.Count; i++)
            {
                configuration.RemoveConfigurationFromCamera(RegisteredCameras[i]);
            }
        }

        /// <summary>
        /// Returns the camera configuration that currently holds the lead.
        /// </summary>
        public CameraConfiguration GetCurrentCameraConfiguration()
        {
            if (_cameraConfigList.Count > 0)
            {
                return _cameraConfigList.First.Value;
            }

            return null;
        }

        /// <summary>
        /// Set the specified Layer visible
        /// </summary>
        public void SetLayerVisible(int layer)
        {
            // The layer is also added to VisibleCADLayers, whether or not it belongs to CADLayers.
            VisibleLayers = LayerMaskUtility.Join(VisibleLayers, layer);
            VisibleCADLayers = LayerMaskUtility.Join(VisibleCADLayers, layer);
            LayerMaskUtility.AddToCullingMask(Singleton<MainCamera<PCCamera>>.Instance.Camera, layer);
            LayerMaskUtility.AddToCullingMask(Singleton<MainCamera<VRCamera>>.Instance.Camera, layer);
            // The refresh comes after the masks change so configurations read the new values, and
            // listeners are told last.
            RefreshCameraConfigurations();
            OnVisibleLayersChanged();
        }

        /// <summary>
        ///  Sets the specified Layer invisible
        /// </summary>
        public void SetLayerInvisible(int layer)
        {
            // The layer is removed from both masks and from both cameras' culling masks before the
            // refresh.
            VisibleLayers = LayerMaskUtility.Except(VisibleLayers, layer);
            VisibleCADLayers = LayerMaskUtility.Except(VisibleCADLayers, layer);
            LayerMaskUtility.RemoveFromCullingMask(Singleton<MainCamera<PCCamera>>.Instance.Camera, layer);
            LayerMaskUtility.RemoveFromCullingMask(Singleton<MainCamera<VRCamera>>.Instance.Camera, layer);
            RefreshCameraConfigurations();
            OnVisibleLayersChanged();
        }

    }
}
