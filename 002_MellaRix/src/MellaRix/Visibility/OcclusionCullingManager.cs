/*
 * Keeps the occlusion-culling visibility system in step with the scene by feeding mesh renderers
 * into an OcclusionCullingSystem and turning culling on or off from the configuration, suspension
 * and camera changes. Awake applies the config setting, subscribes to scene movement, grasp, grab,
 * command, import, selection and environment-clear events, then resolves the culled layer and
 * binds the active camera. Imported assemblies, released objects and duplicates are registered,
 * grasped or dynamic objects and undone duplicates are removed, and colour commands refresh
 * existing entries. Camera or scale movement suspends culling while it lasts and rebuilds
 * visibility once it ends. The system, the visibility component and the layer helper are created
 * lazily and shared through properties.
 */
using System.Collections;
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using CAD2VR.UnityExport;
using MellaRix.Data.Import;
using MellaRix.Rendering;
using MellaRix.Tools;
using MellaRix.Commands;
using MellaRix.Tools.SceneMovement;
using MellaRix.XRMode;
using MellaRix.Configuration;
using Photon.Pun;
using UnityEngine;
using MellaRix.Tools.Graspable;
using MellaRix.Tools.Grab;
using MellaRix.LayerManagement;
using MellaRix.Selection;
using MellaRix.MaterialModification;

namespace MellaRix.Visibility
{
    /// <summary>
    /// Both required components are fetched with GetComponent: OcclusionCullingVisibility lazily by
    /// CullingVisibility and PhotonView in Awake, so dropping either attribute lets those lookups
    /// return null.
    /// </summary>
    [RequireComponent(typeof(OcclusionCullingVisibility))]
    [RequireComponent(typeof(PhotonView))]
    public class OcclusionCullingManager : Singleton<OcclusionCullingManager>
    {
        /// <summary>
        /// Read once, in AddReference, where CullingLayers validates its cull functions against it;
        /// changing it afterwards does not repeat that check.
        /// </summary>
        [Tooltip("In Auto mode the culling code simply switches objects to the Default/VisibilityCulled" +
                 "layer based on their state. You can set this mode to Custom to specify custom functions" +
                 "to be called during culling.")]
        public LayerCullMode LayerCullMode;

        /// <summary>
        /// The default of -1 sets every bit, so all layers count; the visibility camera ORs this
        /// mask with the culled layer's bit.
        /// </summary>
        [Tooltip("This is the culling mask the Occlusion Culling camera will use to render the objects. " +
                 "All objects you want to be taken into account need to be on that layer.")]
        public LayerMask CullingMask = -1;

        /// <summary>
        /// Must name a layer defined in the project, because both this manager and the visibility
        /// camera resolve it with LayerMask.NameToLayer.
        /// </summary>
        public const string CULLING_LAYER = "VisibilityCulled";

        private int _cullingLayer;
        /// <summary>
        /// Quiet period in seconds after the last scale change before culling resumes;
        /// _pauseRefresh holds the Time.time deadline that each change pushes back.
        /// </summary>
        private readonly float _timePause = 0.2f;
        private float _pauseRefresh;
        private SceneScaling _sceneScaling;
        /// <summary>
        /// These two flags record that a suspension was begun, so the matching EndSuspension runs
        /// only after a BeginSuspension; _isOcclusionCullingActive mirrors
        /// CullingVisibility.enabled through Enable.
        /// </summary>
        private bool _isMovingChangesStarted;
        private bool _isSceneMovementStarted;
        private bool _isOcclusionCullingActive;
        private OcclusionCullingSystem _cullingSystem;
        private OcclusionCullingVisibility _cullingVisibility;
        private OcclusionCullingLayers _cullingLayers;
        private PhotonView _photonView;
        private ISceneScript _scene;

        public bool IsOcclusionCullingActive
        {
            get => _isOcclusionCullingActive;
            protected set{}
        }

        /// <summary>
        /// Created on first access around the visibility component; EnvironmentCleared replaces it
        /// with a new instance, and the empty setter discards assignments.
        /// </summary>
        public OcclusionCullingSystem CullingSystem
        {
            get
            {
                if (_cullingSystem == null)
                {
                    _cullingSystem = new OcclusionCullingSystem(CullingVisibility);
                }

                return _cullingSystem;
            }
            protected set{ }
        }

        public OcclusionCullingVisibility CullingVisibility
        {
            get
            {
                if (_cullingVisibility == null)
                {
                    _cullingVisibility = GetComponent<OcclusionCullingVisibility>();
                }

                return _cullingVisibility;
            }
            private set{}
        }

        /// <summary>
        /// Created on first access and kept for the manager's lifetime; each OcclusionCullingSystem
        /// captures it when constructed, and the empty setter discards assignments.
        /// </summary>
        public OcclusionCullingLayers CullingLayers
        {
            get
            {
                if (_cullingLayers == null)
                {
                    _cullingLayers = new OcclusionCullingLayers();
                }

                return _cullingLayers;
            }
            set{}
        }

        /// <summary>
        /// The singletons used by EventsRegistration and AddReference must already exist when this
        /// runs, since their Instance properties are dereferenced directly.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _photonView = GetComponent<PhotonView>();
            EnableOcclusionCulling();
            EventsRegistration();
            AddReference();
        }

        private void AddReference()
        {
            // The index is kept for OnCull and OnVisible and hidden from the cameras through
            // CameraManager, so objects moved onto this layer stop being drawn while the
            // visibility camera, whose mask includes it, still sees them.
            _cullingLayer = LayerMask.NameToLayer(CULLING_LAYER);
            CameraManager.Instance.SetLayerInvisible(_cullingLayer);
            CullingLayers.ValidateLayerCullFunctions(LayerCullMode);
            OnCameraActive();
        }

        private void EventsRegistration()
        {
            // The movement manager is passed as the request object, so BeginSuspension and
            // EndSuspension get the same sender for one movement; as an anonymous lambda this
            // handler cannot be unsubscribed.
            SceneMovementManager.Instance.OnSceneMovement += x => SceneMovement(SceneMovementManager.Instance, x);

            // CullingLayers invokes these delegates to move a GameObject onto or off the culled
            // layer.
            CullingLayers.LayerCullFunc += OnCull;
            CullingLayers.LayerVisibleFunc += OnVisible;
            ConfigManager.OnSettingsChanged += EnableOcclusionCulling;
            XRManager.Instance.OnSwitchToDesktopMode += OnCameraActive;
            XRManager.Instance.OnSwitchToXRMode += OnCameraActive;
            ICommandManager.Instance.OnCommandExecuted += OnCommandExecuted;
            ICommandManager.Instance.OnCommandUndo += OnCommandUndo;
            GraspableManager.Instance.OnSelectGraspable += ObjectGrasped;
            GraspableManager.Instance.OnDeselectGraspable += ObjectReleased;
            GrabToolManager.Instance.OnBecameDynamic += OnBecameDynamic;
            GrabToolManager.Instance.OnBecameStatic += OnBecameStatic;
            ModelImportBase.Instance.OnImportSucceed += OnFinishedImport;
            SelectionManager.Instance.OnDeselect += Deselect;
            // _scene is cleared before the system is rebuilt.
            ApplicationManager.Instance.OnEnvironmentCleared += () =>
            {
                _scene = null;
                EnvironmentCleared();
            };

        }

        /// <summary>
        /// Every deselection re-enables culling on the visibility component, whatever object was
        /// deselected.
        /// </summary>
        private void Deselect(ComponentScript script)
        {
            ResetVisibility();
        }

        /// <summary>
        /// The visibility component is reset first, then a fresh system replaces the old one,
        /// dropping every registered renderer and its list slot.
        /// </summary>
        public void EnvironmentCleared()
        {
            CullingVisibility.ResetVisibilitySystem();
            _cullingSystem = new OcclusionCullingSystem(CullingVisibility);
        }

        /// <summary>
        /// Subscribes only once: _sceneScaling is set on the first import and later scenes keep
        /// that first subscription. The cast requires the concrete SceneScript type.
        /// </summary>
        private void SceneScalingEventsRegistration(ISceneScript scene)
        {
            if (_sceneScaling != null)
            {
                return;
            }
            _sceneScaling = ((SceneScript)scene).GetComponent<SceneScaling>();
            _sceneScaling.OnScaleChanged.AddListener(newScale => { MovingChanges(_sceneScaling); });
        }

        /// <summary>
        /// The guard pairs start and end: a start is ignored while culling is inactive, and an end
        /// is ignored unless a start was accepted. Example: movement starts with culling on, so
        /// suspension begins and the flag is set; on stop the flag clears, suspension ends and the
        /// system is reset. If culling was off at the start, both events return early.
        /// </summary>
        private void SceneMovement(object obj, bool active)
        {
            if (active ? !_isOcclusionCullingActive : !_isSceneMovementStarted)
            {
                return;
            }
            if (active)
            {
                _isSceneMovementStarted = true;
                BeginSuspension(obj);
            }
            else
            {
                _isSceneMovementStarted = false;
                EndSuspension(obj);
                CullingSystem.ResetVisibilitySystem();
            }

            ResetVisibility();
        }

        /// <summary>
        /// Each call pushes the deadline to Time.time + 0.2 s, and only the first call of a burst
        /// begins suspension and starts the waiting coroutine. Example: scale changes at 1.00, 1.10
        /// and 1.15 s leave the deadline at 1.35 s, so culling resumes on the first frame after
        /// 1.35 s. Once a burst has started, later changes extend it even while
        /// _isOcclusionCullingActive is false.
        /// </summary>
        private void MovingChanges(object request)
        {
            if (!_isOcclusionCullingActive && !_isMovingChangesStarted)
            {
                return;
            }
            _pauseRefresh = Time.time + _timePause;
            if (!_isMovingChangesStarted)
            {
                _isMovingChangesStarted = true;
                BeginSuspension(request);
                // Started by name, so a rename of ChangedStarted is not caught by the compiler.
                StartCoroutine("ChangedStarted", request);
            }
        }

        /// <summary>
        /// Polls once per frame until the deadline stops moving, then clears the flag before ending
        /// suspension so the next change starts a new run.
        /// </summary>
        private IEnumerator ChangedStarted(object request)
        {
            while (_pauseRefresh > Time.time)
            {
                yield return null;
            }
            _isMovingChangesStarted = false;
            EndSuspension(request);
            CullingSystem.ResetVisibilitySystem();
        }

        /// <summary>
        /// Registers every assembly's renderers, hooks scale events, re-applies the culling setting
        /// and then rebuilds visibility; each assembly must be an AssemblyTreeScript.
        /// </summary>
        private void OnFinishedImport(ISceneScript scene)
        {
            _scene = scene;
            for (int i = 0; i < scene.Assemblies.Count; i++)
            {
                AddRenderers(((AssemblyTreeScript)scene.Assemblies[i]).MeshRenderers);
            }
            SceneScalingEventsRegistration(scene);
            EnableOcclusionCulling();
            CullingSystem.ResetVisibilitySystem();
        }

        /// <summary>
        /// Here enable true means suspended, so culling is switched off while suspended and back on
        /// when the suspension is lifted.
        /// </summary>
        protected override void OnSuspension(bool enable)
        {
            base.OnSuspension(enable);
            Enable(!enable);
        }

        /// <summary>
        /// In this class every change to the component's enabled state goes through here, keeping
        /// it and the active flag equal.
        /// </summary>
        private void Enable(bool enable)
        {
            CullingVisibility.enabled = enable;
            _isOcclusionCullingActive = enable;
        }

        #region OnCull

        private void OnVisible(GameObject g)
        {
            LayerManager.Instance.RemoveLayer(g, _cullingLayer);
        }

        private void OnCull(GameObject g)
        {
            LayerManager.Instance.SetLayer(g, _cullingLayer);
        }

        /// <summary>
        /// Called at startup and on each switch between desktop and XR mode; ErrorCheck then checks
        /// the layer setup against the new camera.
        /// </summary>
        private void OnCameraActive()
        {
            CullingVisibility.ActiveCamera = CameraManager.Instance.Active;
            CullingLayers.ErrorCheck(CameraManager.Instance.Active);
        }

        /// <summary>
        /// With culling off in the config, the requested value is ignored and culling is disabled.
        /// Otherwise the component is toggled only when its state differs, and the system is reset
        /// either way.
        /// </summary>
        public void SetActive(bool enable)
        {
            if (!GetConfigCulling())
            {
                MaterialManager.Instance.Reset();
                Enable(false);
                return;
            }
            MaterialManager.Instance.Reset();
            if (CullingVisibility.enabled != enable)
            {
                Enable(enable);
            }
            CullingSystem.ResetVisibilitySystem();
        }

        /// <summary>
        /// Runs at startup, on every settings change and after import, so the config flag decides
        /// the state each time.
        /// </summary>
        private void EnableOcclusionCulling()
        {
            MaterialManager.Instance.Reset();
            SetActive(GetConfigCulling());
        }

        private bool GetConfigCulling()
        {
            return ConfigManager.Instance.General.Visualization.Culling;
        }

        #endregion

        #region OnCull Specialization

        /// <summary>
        /// Becoming static re-registers the object as if released; a GameObject without its own
        /// ComponentScript is ignored, as in OnBecameDynamic.
        /// </summary>
        private void OnBecameStatic(GameObject g)
        {
            var componentScript = g.GetComponent<ComponentScript>();
            if (componentScript == null)
            {
                return;
            }
            ObjectReleased(componentScript);
        }

        private void OnBecameDynamic(GameObject g)
        {
            var componentScript = g.GetComponent<ComponentScript>();
            if (componentScript == null)
            {
                return;
            }
            ObjectGrasped(componentScript);
        }

        /// <summary>
        /// Removal clears the renderers' occluder flag and returns them to their visible layer.
        /// RecalculateBounds runs first when the renderer list is still null, because the list is
        /// read right after.
        /// </summary>
        private void ObjectGrasped(ComponentScript component)
        {
           
            if (component.MeshRenderers == null)
            {
                component.RecalculateBounds();
            }
            RemoveRenderers(component.MeshRenderers);
        }

        /// <summary>
        /// Renderers whose nearest ComponentScript is graspable are still skipped inside
        /// AddRenderers.
        /// </summary>
        private void ObjectReleased(ComponentScript component)
        {
            if (component.MeshRenderers == null)
            {
                component.RecalculateBounds();
            }
            AddRenderers(component.MeshRenderers);
        }

        /// <summary>
        /// IDs are resolved to transforms and those no longer found are skipped; a null list does
        /// nothing. Each found transform must carry a ComponentScript.
        /// </summary>
        private void AddToCullingSystem(List<int> target)
        {
            if (target != null)
            {
                for (int i = 0; i < target.Count; i++)
                {
                    Transform t = UnityObjectManager.Instance.GetByID(target[i]);
                    if (t == null)
                    {
                        continue;
                    }
                    ComponentScript component = t.GetComponentScript();
                    AddRenderers(component.MeshRenderers);
                }
            }
        }

        private void RemoveFromCullingSystem(List<int> target)
        {
            if (target != null)
            {
                for (int i = 0; i < target.Count; i++)
                {
                    Transform t = UnityObjectManager.Instance.GetByID(target[i]);
                    if (t == null)
                    {
                        continue;
                    }
                    ComponentScript component = t.GetComponentScript();
                    RemoveRenderers(component.MeshRenderers);
                }
            }
        }

        private void UpdateInCullingSystem(List<int> target)
        {
            if (target != null)
            {
                for (int i = 0; i < target.Count; i++)
                {
                    Transform t = UnityObjectManager.Instance.GetByID(target[i]);
                    if (t == null)
                    {
                        continue;
                    }
                    ComponentScript component = t.GetComponentScript();
                    UpdateRenderers(component.MeshRenderers);
                }
            }
        }


        /// <summary>
        /// Only renderers already in VisibilityList are removed, and a single reset follows the
        /// whole batch.
        /// </summary>
        private void RemoveRenderers(List<MeshRenderer> meshRenderers)
        {
            for (int i = 0; i < meshRenderers.Count; i++)
            {
                if (meshRenderers[i] == null)
                {
                    continue;
                }
                if (CullingSystem.VisibilityList.Contains(meshRenderers[i]))
                {
                    CullingSystem.RemoveRendererFromSystem(meshRenderers[i]);
                }
            }
            CullingSystem.ResetVisibilitySystem();
        }

        /// <summary>
        /// The system is not reset here; OnFinishedImport resets it afterwards. Each renderer needs
        /// a ComponentScript on itself or a parent.
        /// </summary>
        private void AddRenderers(List<MeshRenderer> meshRenderers)
        {
            for (int i = 0; i < meshRenderers.Count; i++)
            {
                if (meshRenderers[i] == null)
                {
                    continue;
                }
                if (meshRenderers[i].GetComponentInParent<ComponentScript>().IsGraspable)
                {
                    continue;
                }
                CullingSystem.AddRendererToSystem(meshRenderers[i]);
            }
        }

        /// <summary>
        /// Re-evaluates transparency for renderers that are already registered, skipping graspable
        /// ones as AddRenderers does.
        /// </summary>
        private void UpdateRenderers(List<MeshRenderer> meshRenderers)
        {
            for (int i = 0; i < meshRenderers.Count; i++)
            {
                if (meshRenderers[i] == null)
                {
                    continue;
                }
                if (meshRenderers[i].GetComponentInParent<ComponentScript>().IsGraspable)
                {
                    continue;
                }
                CullingSystem.UpdateRenderers(meshRenderers[i]);
            }
        }


        public uint GetVisibilityID(MeshRenderer meshRenderer)
        {
          return CullingSystem.GetVisibilityID(meshRenderer);
        }



        #endregion

        #region Command Event

        /// <summary>
        /// Types are compared exactly, so subclasses of these commands fall through to the general
        /// branch. Undoing a duplicate unregisters the copies, colour commands re-check their
        /// targets' transparency, and any other command except MovementCommand resets the system;
        /// visibility is re-enabled in every case.
        /// </summary>
        private void OnCommandUndo(Command c)
        {
            if (c.GetType().Equals(typeof(DuplicateCommand)))
            {
                DuplicateCommand cCom = c as DuplicateCommand;
                RemoveFromCullingSystem(cCom.DuplicateObjects);
            }
            else if (c.GetType().Equals(typeof(ResetColorCommand)))
            {
                ResetColorCommand cCom = c as ResetColorCommand;
                UpdateInCullingSystem(cCom.SelectedObjectsID);
            }
            else if (c.GetType().Equals(typeof(ColorAnnotationCommand)))
            {
                ColorAnnotationCommand cCom = c as ColorAnnotationCommand;
                UpdateInCullingSystem(cCom.Targets);
            }
            else if (c.GetType().Equals(typeof(ShowHideCommand)))
            {
                CullingSystem.ResetVisibilitySystem();
            }
            else if (!c.GetType().Equals(typeof(MovementCommand)))
            {
                CullingSystem.ResetVisibilitySystem();
            }
            ResetVisibility();
        }

        /// <summary>
        /// Mirrors OnCommandUndo, except that executing a duplicate registers the new copies.
        /// </summary>
        private void OnCommandExecuted(Command c)
        {
            if (c.GetType().Equals(typeof(DuplicateCommand)))
            {
                DuplicateCommand cCom = c as DuplicateCommand;
                AddToCullingSystem(cCom.DuplicateObjects);
            }
            else if (c.GetType().Equals(typeof(ResetColorCommand)))
            {
                ResetColorCommand cCom = c as ResetColorCommand;
                UpdateInCullingSystem(cCom.SelectedObjectsID);
            }
            else if (c.GetType().Equals(typeof(ColorAnnotationCommand)))
            {
                ColorAnnotationCommand cCom = c as ColorAnnotationCommand;
                UpdateInCullingSystem(cCom.Targets);
            }
            else if (c.GetType().Equals(typeof(ShowHideCommand)))
            {
                CullingSystem.ResetVisibilitySystem();
            }
            else if (!c.GetType().Equals(typeof(MovementCommand)))
            {
                CullingSystem.ResetVisibilitySystem();
            }
            ResetVisibility();
        }

        #endregion

        /// <summary>
        /// Each caller uses this to switch culling back on once its change is handled.
        /// </summary>
        private void ResetVisibility()
        {
            CullingVisibility.EnableOcclusionCulling(true);
        }
    }
}
