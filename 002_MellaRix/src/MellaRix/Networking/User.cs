/*
 * Represents one player's networked avatar rig, set up when Photon instantiates it.
 * OnPhotonInstantiate reads the name and colour from the instantiation data and wires the avatar
 * controllers and the AvatarSwitcher. It then initialises the user status and registers the user
 * with NetworkUserManager under its owner's actor number; OnDestroy removes it again. Synchronize
 * forwards a join-time request to the AvatarSwitcher so the requesting player learns which avatar
 * this user shows.
 */
using Leap.Unity;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using MellaRix.Networking.Voice;
using MellaRix.UI;
using MellaRix.Utilities;
using MellaRix.Tools.PinchMovement;
using MellaRix.Graspable;

namespace MellaRix.Networking
{
    public class User : MonoBehaviour, IPunInstantiateMagicCallback, IUser, ISynchronizable
    {
        private PhotonView _photonView;
        /// <summary>
        /// The player that instantiated this object, taken from the instantiation message and
        /// exposed as Player for targeted RPCs.
        /// </summary>
        private Player _rpcTarget;

        [SerializeField] private VoiceHandler _voiceCharacter;
        [SerializeField] private CameraRig _cameraRig;
        [SerializeField] private UserStatus _userStatus;
        [SerializeField] private HandModelManager _handModelManager;
        [SerializeField] private GraspableMovement _graspableMovement;
        [SerializeField] private AbstractAvatarController _desktopAvatarController;
        [SerializeField] private AbstractAvatarController _headAvatarController;
        [SerializeField] private AbstractAvatarController _leftHandAccentor;
        [SerializeField] private AbstractAvatarController _rightHandAccentor;

        [SerializeField] private MovementState _movementState;

        private AvatarSwitcher _avatarSwitcher;

        public int ActorNumber => _photonView.OwnerActorNr;
        public string Name { get; private set; }
        public Color Color { get; private set; }
        public bool IsLocal => _photonView.IsMine;
        /// <summary>
        /// True when this user's owner matches the actor number UserPermissions holds as master.
        /// </summary>
        public bool IsMasterClient => UserPermissions.MasterUserID == ActorNumber;
        public Player Player => _rpcTarget;
        public VoiceHandler VoiceCharacter => _voiceCharacter;
        public CameraRig CameraRig => _cameraRig;
        public UserStatus UserStatus => _userStatus;
        public MovementState MovementState => _movementState;
        public HandModelManager HandModelManager => _handModelManager;
        public GraspableMovement GraspableMovement => _graspableMovement;
        public AbstractAvatarController LeftHandAccentor => _leftHandAccentor;
        public AbstractAvatarController RightHandAccentor => _rightHandAccentor;

        public void Synchronize(int actorNumber)
        {
            _avatarSwitcher.Synchronize(actorNumber);
        }

        public void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            // The switcher must be fetched before InitializeAvatars, which passes it the head and
            // desktop controllers.
            _avatarSwitcher = GetComponent<AvatarSwitcher>();
            InitializeUserInfos(info);
            InitializeAvatars();
            InitializeUserStatus();
            RegisterUser();
            _rpcTarget = info.Sender;
        }

        private void InitializeAvatars()
        {
            _desktopAvatarController.Initialize(this);
            _headAvatarController.Initialize(this);
            // The head controller serves as the VR avatar and the desktop controller as the PC
            // avatar. On the owning client Initialize switches at once, so both controllers are
            // initialized first.
            _avatarSwitcher.Initialize(_headAvatarController, _desktopAvatarController);
            _leftHandAccentor.Initialize(this);
            _rightHandAccentor.Initialize(this);
        }

        private void InitializeUserInfos(PhotonMessageInfo info)
        {
            StorePhotonView(info.photonView);
            // Expects the layout UserDataFactory.CreateUserData builds: the username at index 0
            // and the serialized colour bytes at index 1.
            ReadUsernameFromInstantiationData((object[]) _photonView.InstantiationData);
            ReadColorFromInstantiationData((object[]) _photonView.InstantiationData);
        }

        private void ReadColorFromInstantiationData(object[] instantiationData)
        {
            // Without a byte array at index 1 the colour keeps its default value.
            if (instantiationData.Length > 1 && instantiationData[1] is byte[])
            {
                byte[] outlineColor = instantiationData[1] as byte[];
                Color = NetworkUtility.Deserialize<Color>(outlineColor);
            }
        }

        private void StorePhotonView(PhotonView photonView)
        {
            _photonView = photonView;
        }

        private void ReadUsernameFromInstantiationData(object[] instantiationData)
        {
            if (instantiationData.Length >= 1 && instantiationData[0] is string)
            {
                Name = instantiationData[0] as string;
                return;
            }

            // A missing name is only logged; Name stays null and setup continues.
            CCLogger.LogError("No username was passed!");
        }

        private void RegisterUser()
        {
            Singleton<NetworkUserManager>.Instance.RegisterNetworkUser(ActorNumber, this);
        }

        private void InitializeUserStatus()
        {
            UserStatus.Initialize(this);
        }

        private void OnDestroy()
        {
            // Skips unregistering when the NetworkUserManager singleton is already gone.
            if (Singleton<NetworkUserManager>.Exists())
            {
                Singleton<NetworkUserManager>.Instance.UnregisterNetworkUser(ActorNumber);
            }
        }
    }
}
