/*
 * Coordinates a networked ergonomics check between an admin and the other Photon clients. The
 * admin runs the configuration task. On completion, ConfigurationFinished stores the head pose and
 * height, picks a human model, starts the check locally and remotely, and sends the configured
 * pose. The reach-area and view-area tasks are then switched on and off and mirrored by RPC with
 * byte index 0 or 1. Each task that finishes returns the state machine to "active". Human models
 * travel as byte ids 1 to 6 from a fixed map, where 0 means "estimate from height". Late joiners
 * receive the current state through Synchronize as a protobuf payload, which they replay.
 */
using Photon.Pun;
using System.Collections.Generic;
using MellaRix.Configuration;
using MellaRix.Networking;
using MellaRix.Notification;
using MellaRix.Transformations;
using MellaRix.User;
using MellaRix.UI;
using ProtoBuf;
using UnityEngine;
using static MellaRix.Utilities.CCStateMachine;
using MellaRix.XRMode;
using MellaRix.Tools;

namespace MellaRix.Ergonomics
{
    [RequireComponent(typeof(PhotonView))]
    public class ErgonomicsSystemManager : ErgonomicsSystem, ISynchronizable
    {
        /// <summary>
        /// For the admin this refreshes _avatarID from the admin actor number. Other clients get
        /// the last id received, which is -1 until a check starts.
        /// </summary>
        public int ActorNr
        {
            get
            {
                if (UserPermissions.IsAdmin)
                {
                    _avatarID = UserPermissions.AdminActorNumber;
                }
                return _avatarID;
            }
        }

        public ErgonomicsConfigTask ConfigurationTask
        {
            get { return _configurationTask; }
        }
        public float ConfiguredHeight
        {
            get
            {
                // Filled lazily from the config task's head y. A cached value of exactly 0 is
                // treated as "unset" and recomputed on every read.
                if (_configuredHeight == 0 && _configurationTask != null)
                {
                    _configuredHeight = _configurationTask.HeadPosition.y;
                }
                return _configuredHeight;
            }
        }

        private const string INACTIVE_STATE_IDENTIFIER = "inactive";
        private const string ACTIVE_STATE_IDENTIFIER = "active";

        [Header("Tasks")]
        [SerializeField] private ReachAreaTask _reachAreaTask;
        [SerializeField] private ViewAreaTask _viewAreaTask;
        [SerializeField] private ErgonomicsConfigTask _configurationTask;

        [Header("Utilities")]
        [SerializeField] private ErgoCheckUtilites _ergoCheckUtilities;

        /// <summary>
        /// Network ids for the percentile models. Key 0 is deliberately absent, because 0 is sent
        /// when no preset matches.
        /// </summary>
        private Dictionary<byte, HumanModel> _networkHumanModelIDMap;
        private float _configuredOffset;

        private PhotonView _photonView;
        private float _configuredHeight;
        private int _avatarID = -1;

        protected void Start()
        {
            _photonView = GetComponent<PhotonView>();

            _networkHumanModelIDMap = new Dictionary<byte, HumanModel>
            {
                { 1, HumanModel.FIVE_PERCENTILE_FEMALE },
                { 2, HumanModel.FIFTY_PERCENTILE_FEMALE },
                { 3, HumanModel.NINETYFIVE_PERCENTILE_FEMALE },
                { 4, HumanModel.FIVE_PERCENTILE_MALE },
                { 5, HumanModel.FIFTY_PERCENTILE_MALE },
                { 6, HumanModel.NINETYFIVE_PERCENTILE_MALE }
            };

            // Tasks are bound to this system before the state machine is built from them and their
            // events are wired. The manager then starts in the inactive state.
            BindSubSystems();
            InitializeStateMachine();
            RegisterTaskEvents();
            SetState(INACTIVE_STATE_IDENTIFIER);

            // Leaving XR or an admin change stops the check. StopErgoCheck returns early on
            // non-admin clients.
            Singleton<XRManager>.Instance.OnSwitchToDesktopMode += StopErgoCheck;
            Singleton<WorkPermissionManager>.Instance.OnAdminChanged += StopErgoCheck;
        }

        public override void StartErgoCheck()
        {
            if (UserPermissions.IsAdmin)
            {
                // Stays false until ConfigurationFinished calls StartNetworkErgoCheck.
                IsErgonomyActive = false;
                //Get current Adminnumber
                _avatarID = UserPermissions.AdminActorNumber;
                ActivateTask(_configurationTask);
            }
        }

        public override void StopErgoCheck()
        {
            if (!UserPermissions.IsAdmin)
                return;

            // Stops locally first, then tells others only when someone else is in the room.
            StopNetworkErgoCheck();
            if(UserPermissions.IsNotAloneInRoom)
                _photonView.RPC(nameof(StopNetworkErgoCheck), RpcTarget.Others);
        }

        public void ActivateReachAreaTask()
        {
            SendCalibration(_reachAreaTask);
            ActivateTask(_reachAreaTask);

            // Receivers reach this method through ActivateNetworkTask. The admin check keeps them
            // from echoing the RPC back.
            if (!UserPermissions.IsAdmin)
                return;

            _photonView.RPC(nameof(ActivateNetworkTask), RpcTarget.Others, (byte)0);
        }

        public void DeactivateReachAreaTask()
        {
            // Ignored unless the reach task is current. Invoking its completion event runs
            // OnTaskFinished, which returns to the active state.
            if (_currentTask != _reachAreaTask)
                return;

            _reachAreaTask.OnTaskCompleted.Invoke(_currentTask);
            if (!UserPermissions.IsAdmin)
                return;

            _photonView.RPC(nameof(DeactivateNetworkTask), RpcTarget.Others, (byte)0);
        }

        public void ActivateViewAreaTask()
        {
            SendCalibration(_viewAreaTask);
            ActivateTask(_viewAreaTask);

            if (!UserPermissions.IsAdmin)
                return;

            _photonView.RPC(nameof(ActivateNetworkTask), RpcTarget.Others, (byte)1);
        }

        public void DeactivateViewAreaTask()
        {
            if (_currentTask != _viewAreaTask)
                return;

            // Same path as the reach task: the completion event fires, OnTaskFinished runs, and
            // the state becomes active.
            _viewAreaTask.OnTaskCompleted.Invoke(_currentTask);
            if (!UserPermissions.IsAdmin)
                return;

            _photonView.RPC(nameof(DeactivateNetworkTask), RpcTarget.Others, (byte)1);
        }

        private void InitializeStateMachine()
        {
            // Registers the three tasks and the two named states. Both states use empty callbacks.
            InitializeStateMachine(new ErgonomicsTask[] { _configurationTask, _reachAreaTask, _viewAreaTask },
                new State(INACTIVE_STATE_IDENTIFIER, () => { }, () => { },
                    () => { }),
                new State(ACTIVE_STATE_IDENTIFIER, () => { }, () => { },
                    () => { })
            );
        }

        private void BindSubSystems()
        {
            _configurationTask.BindSystem(this);
            _reachAreaTask.BindSystem(this);
            _viewAreaTask.BindSystem(this);
        }

        private void RegisterTaskEvents()
        {
            // Completion of configuration continues the check, while aborting configuration stops
            // it everywhere.
            _configurationTask.OnTaskCompleted.AddListener(_ => ConfigurationFinished());
            _configurationTask.OnTaskAborted.AddListener(_ => StopErgoCheck());
            _reachAreaTask.OnTaskCompleted.AddListener(OnTaskFinished);
            _reachAreaTask.OnTaskAborted.AddListener(OnTaskFinished);

            _viewAreaTask.OnTaskCompleted.AddListener(OnTaskFinished);
            _viewAreaTask.OnTaskAborted.AddListener(OnTaskFinished);
        }

        private void ConfigurationFinished()
        {
            // Closes the VR main menu pages and opens the ergonomics hand menu before the results
            // are applied.
            Singleton<MainMenuManager>.Instance.MainMenuVR.Screen.ClosePages();
            Singleton<HandMenuManager>.Instance.OnOpenMenu.Invoke(UI.HandMenu.HandMenuTypes.Ergo);
            _configuredPosition = _configurationTask.HeadPosition;
            _configuredRotation = _configurationTask.HeadRotation;
            // Also seeds the ConfiguredHeight cache, so the lazy getter does not override it.
            _configuredHeight = _configurationTask.HeadPosition.y;
            ShowPositionOnFloor();
            CurrentHumanModel = Singleton<UserOffsetManager>.Instance.ConfiguredHumanModel(_configuredHeight);

            // Starts locally, and the admin also starts it on the other clients with its own
            // avatar id.
            StartNetworkErgoCheck(_avatarID);
            if (UserPermissions.IsAdmin)
                _photonView.RPC(nameof(StartNetworkErgoCheck), RpcTarget.Others, _avatarID);

            SetActiveState();

            if (!UserPermissions.IsAdmin)
                return;

            // The pose is sent after the remote start so receivers can place the floor marker and
            // estimate a model from the y value.
            _photonView.RPC(nameof(SetNetworkConfiguration), RpcTarget.Others,
                _configuredPosition, _configuredRotation);
        }

        /// <summary>
        /// Applies a new human model, recalibrates the current task, and on the admin broadcasts
        /// the model's network id. A null model falls back to the one derived from the configured
        /// height.
        /// </summary>
        public void ChangeHeight(HumanModel humanModel)
        {
            CurrentHumanModel = humanModel;
            if (_currentTask != null)
                SendCalibration(_currentTask);

            if (UserPermissions.IsAdmin)
            {
                byte networkHumanModelID = 0;
                if (CurrentHumanModel == null)
                    CurrentHumanModel = Singleton<UserOffsetManager>.Instance
                        .ConfiguredHumanModel(_configuredHeight);

                foreach (var networkHumanModel in _networkHumanModelIDMap)
                {
                    // Matches by height. If no preset matches, the id stays 0, and receivers
                    // estimate a model from the configured y. If several match, the last one wins.
                    if (networkHumanModel.Value.Height == CurrentHumanModel.Height)
                        networkHumanModelID = networkHumanModel.Key;
                }

                if (UserPermissions.IsAdmin)
                    _photonView.RPC(nameof(ChangePercentile), RpcTarget.Others, networkHumanModelID);
            }

            // Shows the height with two decimals, for example 1.75 becomes "1.75m". This runs on
            // every client that applies a model.
            Singleton<NotificationManager>.Instance.ShowNotification(CurrentHumanModel.Height.ToString("0.00") + "m", 1.0f);
        }

        private void OnTaskFinished(ErgonomicsTask task)
        {
            SetActiveState();
        }

        [PunRPC]
        private void StartNetworkErgoCheck(int actorNr)
        {
            // Runs on every client with the admin's actor number, so all clients track the same
            // user's camera.
            IsErgonomyActive = true;
            _avatarID = actorNr;
            ActivateErgoCheck();
        }

        [PunRPC]
        private void StopNetworkErgoCheck()
        {
            IsErgonomyActive = false;
            SetState(INACTIVE_STATE_IDENTIFIER);
            DeactivateErgoCheck();
        }

        [PunRPC]
        private void SetNetworkConfiguration(Vector3 position, Quaternion rotation)
        {
            _configuredPosition = position;
            _configuredRotation = rotation;

            // Receivers place the marker and estimate the model from the received head y instead
            // of using the admin's offset manager.
            ShowPositionOnFloor();

            CurrentHumanModel = HumanModelUtility.GetEstimatedHumanModel(_configuredPosition.y);
            SetActiveState();
        }

        [PunRPC]
        private void ActivateNetworkTask(byte index)
        {
            // Index 0 is the reach area and 1 is the view area. Any other value does nothing.
            switch (index)
            {
                case 0: ActivateReachAreaTask(); break;
                case 1: ActivateViewAreaTask(); break;
            }
        }

        [PunRPC]
        private void DeactivateNetworkTask(byte index)
        {
            switch (index)
            {
                case 0: DeactivateReachAreaTask(); break;
                case 1: DeactivateViewAreaTask(); break;
            }
        }

        /// <summary>
        /// Snapshot sent to late joiners. The ProtoMember numbers define the wire layout on both
        /// sides.
        /// </summary>
        [ProtoContract]
        private struct ErgonomicsModulData
        {
            [ProtoMember(1)]
            public int AvatarID;

            [ProtoMember(2)]
            public string CurrentStage;

            [ProtoMember(3)]
            public Vector3 ConfiguredPosition;

            [ProtoMember(4)]
            public Quaternion ConfiguredRotation;

            [ProtoMember(5)]
            public float EyeHeight;

            public ErgonomicsModulData(int avatarID, string currentStage, Vector3 configuredPosition, Quaternion configuredRotation, float eyeHeight)
            {
                AvatarID = avatarID;
                CurrentStage = currentStage;
                ConfiguredPosition = configuredPosition;
                ConfiguredRotation = configuredRotation;
                EyeHeight = eyeHeight;
            }
        }

        [PunRPC]
        private void ChangePercentile(byte index)
        {
            HumanModel humanModel;
            var userStatus = Singleton<NetworkUserManager>.Instance.GetAdminNetworkUser().UserStatus;

            // Id 0 means the admin used a non-preset height, so the model is estimated and the
            // plain height is shown. Otherwise the preset's name icon is shown.
            if (index == 0)
            {
                humanModel = HumanModelUtility.GetEstimatedHumanModel(_configuredPosition.y);
                userStatus.ShowHeight(humanModel.Height);
            }
            else
            {
                // An id outside 1 to 6 is not in the map, and this lookup throws.
                humanModel = _networkHumanModelIDMap[index];
                userStatus.ShowPercentileIcon(humanModel.Name);
            }


            // On receivers ChangeHeight does not broadcast, because it only sends RPCs for the
            // admin.
            ChangeHeight(humanModel);
        }

        private void SetActiveState()
        {
            SetState(ACTIVE_STATE_IDENTIFIER);
        }

        private void ActivateErgoCheck()
        {
            // Tracks the camera of the network user whose actor number is _avatarID. That user
            // must already be known to NetworkUserManager.
            _ergoCheckUtilities.ActivateErgoCheck(
                Singleton<NetworkUserManager>.Instance.GetNetworkUser(_avatarID).CameraRig.MainCamera,
                _configuredOffset, _avatarID);
        }

        private void ShowPositionOnFloor()
        {
            // Lifts the marker 2 mm above the configured floor offset and keeps only the yaw.
            _ergoCheckUtilities.ShowStaticUserPosition(
                new Vector3(
                _configuredPosition.x,
                Singleton<UserOffsetManager>.Instance.ConfiguredOffset + 0.002f,
                _configuredPosition.z),
                Quaternion.Euler(0, _configuredRotation.eulerAngles.y, 0));
        }

        private void DeactivateErgoCheck()
        {
            _ergoCheckUtilities.DeactivateErgoCheck();
        }

        public void Synchronize(int actorNumber)
        {
            // Only the admin that owns this view answers a sync request. The payload goes to that
            // single player.
            if (!_photonView.IsMine)
                return;

            if (!UserPermissions.IsAdmin)
                return;

            _photonView.RPC(nameof(LocalErgonomicsSystemSynchronization),
                Singleton<NetworkUserManager>.Instance
                    .GetNetworkUser(actorNumber).Player, GetErgonomicsData() ?? new byte[0]);
        }

        private byte[] GetErgonomicsData()
        {
            // Sends the current state name as the stage. Eye height is 0 when no model is set.
            return NetworkUtility.Serialize(
                new ErgonomicsModulData(ActorNr, _statemachine.CurrentState, _configuredPosition,
                    _configuredRotation, CurrentHumanModel != null ? CurrentHumanModel.EyeHeight : 0));
        }

        [PunRPC]
        private void LocalErgonomicsSystemSynchronization(byte[] data)
        {
            // An empty payload means the sender had nothing to serialize.
            if (data.Length == 0)
                return;

            var ergonomicsModulData = NetworkUtility.Deserialize<ErgonomicsModulData>(data);
            string currentStage = ergonomicsModulData.CurrentStage;
            int avatarID = ergonomicsModulData.AvatarID;
            // Nothing to restore when the sender's check is inactive or has no state.
            if (currentStage == "" || currentStage == INACTIVE_STATE_IDENTIFIER)
                return;

            var configuredPosition = ergonomicsModulData.ConfiguredPosition;
            var configuredRotation = ergonomicsModulData.ConfiguredRotation;
            float eyeHeight = ergonomicsModulData.EyeHeight;
            byte networkHumanModelID = 0;

            foreach (var networkHumanModel in _networkHumanModelIDMap)
            {
                // Recovers the preset by exact float equality on eye height. For example, a value
                // equal to key 5's eye height selects that model, while anything else falls back
                // to an estimate.
                if (networkHumanModel.Value.EyeHeight == eyeHeight)
                    networkHumanModelID = networkHumanModel.Key;
            }

            HumanModel humanModel;

            if (networkHumanModelID == 0)
                humanModel = HumanModelUtility.GetEstimatedHumanModel(eyeHeight);
            else
                humanModel = _networkHumanModelIDMap[networkHumanModelID];
            // Applied before the pose fields below are overwritten. It recalibrates the current
            // task, if one exists.
            ChangeHeight(humanModel);

            _configuredPosition = configuredPosition;
            _configuredRotation = configuredRotation;
            _avatarID = avatarID;
            IsErgonomyActive = true;
            ShowPositionOnFloor();
            SetActiveState();

            ActivateErgoCheck();
            // Restores the running task from the sender's state name. Stages other than these two
            // leave only the active state and the check running.
            switch (currentStage)
            {
                case "ReachArea":
                    ActivateReachAreaTask();
                    break;
                case "fov":
                    ActivateViewAreaTask();
                    break;
            }
        }
    }
}
