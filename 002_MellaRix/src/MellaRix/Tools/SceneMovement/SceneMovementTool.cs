/*
 * Networked tool that moves and rotates all scene assemblies together through the controlling
 * user's MovementState. Activate and Deactivate are sent as RPCs to every client via the server,
 * so each client wires or unwires the same movement events locally. On each move end the tool
 * hides its gizmo, stores assembly transforms relative to the user's position and, on the owning
 * client, broadcasts all assembly transforms; on each rotate end ClosePosition may pull the
 * assemblies closer and then triggers the same broadcast. Receivers apply the transforms by
 * assembly index and save them. Synchronize lets the master client bring a joining player into the
 * current active state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Photon.Pun;
using Photon.Realtime;
using MellaRix.Networking;
using MellaRix.Transformations;
using MellaRix.Tools.PinchMovement;
using MellaRix.Tools.Teleport;
using MellaRix.User;
using MellaRix.Utilities;

namespace MellaRix.Tools.SceneMovement
{
    [RequireComponent(typeof(DisablePhotonViewUntilAfterImport))]
    [RequireComponent(typeof(PhotonView))]
    [RequireComponent(typeof(NetworkRTSGizmoController))]
    public class SceneMovementTool : MonoBehaviour, ISynchronizable
    {

        private NetworkRTSGizmoController _gizmoController;
        private PhotonView _photonView;
        private MovementState _leapRTS;

        public ClosePosition ClosePosition { get; set; }
        public NetworkRTSGizmoController GizmoController
        {
            get
            {
                return _gizmoController;
            }
        }
        /// <summary>
        /// Null until ActivateLocal runs with a scene root present.
        /// </summary>
        public MovementState GetLeapRTS
        {
            get
            {
                return _leapRTS;
            }
            protected set { }
        }
        /// <summary>
        /// Changed only by ActivateLocal and DeactivateLocal on each client that receives those
        /// RPCs.
        /// </summary>
        public bool IsActive { get; private set; }

        protected void Start()
        {
            IsActive = false;
            _gizmoController = GetComponent<NetworkRTSGizmoController>();
            _photonView = GetComponent<PhotonView>();
            InitializeClosePosition();

            if (!_photonView.IsMine)
                return;
            // Only the owning client re-saves assemblies after a teleport.
            Singleton<TeleportToolManager>.Instance.OnTeleport += (x) => SaveAssemblies();
        }
        private void InitializeClosePosition()
        {
            ClosePosition = new ClosePosition();
            // Every completed distance check ends in a broadcast of the assembly transforms.
            ClosePosition.ClosePositionIsOver.AddListener(ClosePositionIsOver);
        }
        private void ClosePositionIsOver()
        {
            SyncTransforms();
        }

        private void RegisterLeapRTSEvents()
        {
            // Gives the shared ClosePosition this user's state machine and this tool, which it
            // uses for bounds, gizmos and its coroutine.
            ClosePosition.StateMachine = _leapRTS.GetComponent<CCStateMachine>();
            ClosePosition.SceneMovement = this;
            // Added after HideRotationGizmo, so the rotation gizmo is hidden before the distance
            // check starts.
            _leapRTS.OnRotateEnd += ClosePosition.CheckingObjectDistance;
        }
        private void UnregisterLeapRTSEvents()
        {
            _leapRTS.OnRotateEnd -= ClosePosition.CheckingObjectDistance;
        }
        private void RegisterTransmissionEvents()
        {
            _leapRTS.OnMoveEnd += SyncOnMoveEnd;
        }
        private void UnregisterTransmissionEvents()
        {
            _leapRTS.OnMoveEnd -= SyncOnMoveEnd;
        }
        private void SyncOnMoveEnd(Chirality chirality)
        {
            SyncTransforms();
        }
        private void RegisterSaveEvents()
        {
            _leapRTS.OnMoveEnd += SaveOnMoveEnd;
        }
        private void UnregisterSaveEvents()
        {
            _leapRTS.OnMoveEnd -= SaveOnMoveEnd;
        }
        private void SaveOnMoveEnd(Chirality chirality)
        {
            SaveAssemblies();
        }
        private void RegisterMovementEvents()
        {
            // OnMoveEnd gets MoveEnd here, then SaveOnMoveEnd and SyncOnMoveEnd from the calls
            // that follow in ActivateLocal, and its handlers run in that order.
            _leapRTS.OnMoveBegin += MoveBegin;
            _leapRTS.OnMoveStay += MoveStay;
            _leapRTS.OnMoveEnd += MoveEnd;

            _leapRTS.OnRotateBegin += ShowRotationGizmo;
            // Rotation replaces the movement gizmo for its duration.
            _leapRTS.OnRotateBegin += HideMovementGizmo;
            _leapRTS.OnRotateStay += UpdateGizmos;
            _leapRTS.OnRotateEnd += HideRotationGizmo;

            _leapRTS.OnTargetChanged.AddListener(ShowGizmosAfterTargetChange);
        }
        private void MoveBegin(Chirality chirality)
        {
            ShowMovementGizmo();
        }
        private void MoveStay(Chirality chirality)
        { 
            UpdateGizmos();
        }
        private void MoveEnd(Chirality chirality)
        {
            HideMovementGizmo();
        }
        private void UnregisterMovementEvents()
        {
            if (_leapRTS == null)
                return;

            _leapRTS.OnMoveBegin -= MoveBegin;
            _leapRTS.OnMoveStay -= MoveStay;
            _leapRTS.OnMoveEnd -= MoveEnd;

            _leapRTS.OnRotateBegin -= ShowRotationGizmo;
            _leapRTS.OnRotateBegin -= HideMovementGizmo;
            _leapRTS.OnRotateStay -= UpdateGizmos;
            _leapRTS.OnRotateEnd -= HideRotationGizmo;
            _leapRTS.OnRotateEnd -= ShowMovementGizmo;

            _leapRTS.OnTargetChanged.RemoveListener(ShowGizmosAfterTargetChange);
        }

        private void SyncTransforms()
        {
            if (!_photonView.IsMine)
                return;
            // Only the owner broadcasts, so each move is sent once rather than once per client.
            byte[] data = CollectCurrentTransforms().Serialize();
            if (data == null)
                return;
            // AllViaServer also returns the call to the sender, so the owner applies and saves
            // through the same path as everyone else.
            _photonView.RPC("SyncTransformsLocal", RpcTarget.AllViaServer, data);
        }
        [PunRPC]
        void SyncTransformsLocal(byte[] data)
        {
            TransformContainer[] assemblyTransforms = data.DeserializeTransformContainers();
            ApplyTransforms(assemblyTransforms);
            SaveAssemblies();
        }
        private void SaveAssemblies()
        {
            CAD2VR.UnityExport.ObjectScripts.SceneScript sceneScript = CAD2VR.UnityExport.UnityObjectManager.Instance.SceneRoot;
            if (sceneScript == null)
                return;
            var assemblies = sceneScript.Assemblies;
            Vector3 offsetPosition = UserManager.Instance.Position;
            for (int j = 0; j < assemblies.Count; j++)
            {
                CAD2VR.UnityExport.ObjectScripts.AssemblyTreeScript assembly = (CAD2VR.UnityExport.ObjectScripts.AssemblyTreeScript)assemblies[j];
                // Stores world position with the user's X and Z removed and Y kept. With an
                // assembly at (12, 1, 4) and the user at (10, 0, 3), the stored position is (2, 1,
                // 1). Rotation is stored as quaternion x, y, z, w and scale as local scale.
                assembly.SetTransformation(
                     new float[] { assembly.transform.position.x - offsetPosition.x, assembly.transform.position.y, assembly.transform.position.z - offsetPosition.z },
                     new float[] { assembly.transform.rotation.x, assembly.transform.rotation.y, assembly.transform.rotation.z, assembly.transform.rotation.w },
                     new float[] { assembly.transform.localScale.x, assembly.transform.localScale.y, assembly.transform.localScale.z }
                 );
            }
        }
        private TransformContainer[] CollectCurrentTransforms()
        {
            if (CAD2VR.UnityExport.UnityObjectManager.Instance.SceneRoot != null)
            {
                var assemblies = CAD2VR.UnityExport.UnityObjectManager.Instance.SceneRoot.Assemblies
                    .ConvertAll(i => (CAD2VR.UnityExport.ObjectScripts.AssemblyTreeScript)i).ToArray();
                var assemblyTransforms = new TransformContainer[assemblies.Length];
                for (int i = 0; i < assemblies.Length; i++)
                {
                    assemblyTransforms[i] = new TransformContainer(
                         assemblies[i].transform.position,
                         assemblies[i].transform.rotation,
                         assemblies[i].transform.localScale
                     );
                }
                return assemblyTransforms;
            }
            return new TransformContainer[0];
        }
        private void ApplyTransforms(TransformContainer[] assemblyTransforms)
        {
            var assemblies = CAD2VR.UnityExport.UnityObjectManager.Instance.SceneRoot.Assemblies
                .ConvertAll(i => (CAD2VR.UnityExport.ObjectScripts.AssemblyTreeScript)i).ToArray();

            // Transforms are matched to assemblies by index alone, so the lists must have the same
            // length and order on every client; a length mismatch logs and applies nothing.
            if (assemblyTransforms.Length != assemblies.Length)
            {
                Debug.LogError(
                    $"Received {assemblyTransforms.Length} transforms, but there are {assemblies.Length} assemblies",
                    this
                    );
                return;
            }

            for (int i = 0; i < assemblyTransforms.Length; i++)
            {
                assemblies[i].transform.position = assemblyTransforms[i].position;
                assemblies[i].transform.rotation = assemblyTransforms[i].rotation;
                assemblies[i].transform.localScale = assemblyTransforms[i].scale;
            }
        }

        #region Gizmo

        private void ShowGizmosAfterTargetChange(CAD2VR.UnityExport.ObjectScripts.ComponentScript[] components)
        {
            ShowMovementGizmo();
        }

        private void ShowMovementGizmo()
        {
            // Gizmos are drawn from the MovementState's current bounds and rotation.
            _gizmoController.ShowMovementGizmo(_leapRTS.TargetBounds, _leapRTS.TargetRotation);
        }

        private void HideMovementGizmo()
        {
            _gizmoController.HideMovementGizmo();
        }

        private void ShowRotationGizmo()
        {
            _gizmoController.ShowRotationGizmo(_leapRTS.TargetBounds, _leapRTS.TargetRotation);
            // Also shows the preview gizmo; HideRotationGizmo hides both.
            _gizmoController.ShowPreviewGizmo(_leapRTS.TargetBounds, _leapRTS.TargetRotation);
        }

        private void HideRotationGizmo()
        {
            _gizmoController.HideRotationGizmo();
            _gizmoController.HidePreviewGizmo();
        }

        private void UpdateGizmos()
        {
            _gizmoController.UpdateGizmos(_leapRTS.TargetBounds, _leapRTS.TargetRotation);
        }

        private void HighlightBoundingBox()
        {
            _gizmoController.ActivateMovementGizmoHighlighting();
        }

        private void UnhighlightBoundingBox()
        {
            _gizmoController.DeactivateMovementGizmoHighlighting();
        }

        #endregion
        public void Activate()
        {
            // IsActive changes only when the RPC comes back from the server, not during this call.
            _photonView.RPC("ActivateLocal", RpcTarget.AllViaServer);
        }
        [PunRPC]
        private void ActivateLocal()
        {
            if (CAD2VR.UnityExport.UnityObjectManager.Instance.SceneRoot != null)
            {
                var assemblies = CAD2VR.UnityExport.UnityObjectManager.Instance.SceneRoot.Assemblies
                    .ConvertAll(i => (CAD2VR.UnityExport.ObjectScripts.AssemblyTreeScript)i).ToArray();
                // Uses the MovementState of the network user who controls this view, so every
                // client drives the same user's movement.
                _leapRTS = Singleton<NetworkUserManager>.Instance.GetNetworkUser(_photonView.ControllerActorNr).MovementState;
                
                // With no assemblies the tool still counts as active, but its MovementState has no
                // target and stays disabled.
                if (assemblies.Length != 0)
                {
                    _gizmoController.SetTargets(assemblies);
                    _leapRTS.ChangeTarget(assemblies);
                    RegisterMovementEvents();
                    RegisterSaveEvents();
                    RegisterTransmissionEvents();
                    RegisterLeapRTSEvents();

                    _leapRTS.SpeedFactor = 2.0f;
                    _leapRTS.TranslationalAxisSnapRealtime = false;
                    _leapRTS.SetRotationalSnapOptions(true, false, 90);
                    _leapRTS.enabled = true;
                    Singleton<SceneMovementManager>.Instance.OnSceneMovement(true);
                }
                else
                {
                    Singleton<SceneMovementManager>.Instance.OnSceneMovement(false);
                    _leapRTS.ChangeTarget(null);
                    _leapRTS.enabled = false;
                }
                // Set in both branches but skipped when the scene root is missing, in which case
                // _leapRTS also stays unset.
                IsActive = true;
            }
        }

        public void Deactivate()
        {
            _photonView.RPC("DeactivateLocal", RpcTarget.AllViaServer);
        }
        [PunRPC]
        public void DeactivateLocal()
        {
            // A client whose ActivateLocal never set _leapRTS has nothing to undo.
            if (_leapRTS == null)
                return;

            IsActive = false;
            _gizmoController.HideMovementGizmo();
            UnregisterMovementEvents();
            _leapRTS.ChangeTarget(null);
            _leapRTS.enabled = false;
            _leapRTS.Disable();
            UnregisterSaveEvents();
            UnregisterTransmissionEvents();
            UnregisterLeapRTSEvents();
            Singleton<SceneMovementManager>.Instance.OnSceneMovement(false);
        }

        public void Synchronize(int actorNumber)
        {
            // Only the owning master client answers, and only the joining player receives the
            // reply.
            if (_photonView.IsMine && UserPermissions.IsMasterClient)
            {
                Player player = Singleton<NetworkUserManager>.Instance.GetNetworkUser(actorNumber).Player;
                _photonView.RPC("LocalSceneMovementSynchronization", player, IsActive);
            }
        }

        [PunRPC]
        public void LocalSceneMovementSynchronization(bool isActive)
        {
            // Activates only on the joining client, so clients already active are not activated
            // again.
            if (isActive)
            {
                ActivateLocal();
            }
        }
    }
}
