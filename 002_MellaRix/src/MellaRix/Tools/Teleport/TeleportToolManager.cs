/*
 * Central component of the teleport tool. It fetches the five required teleport components,
 * initializes them with itself and the shared locations, clears them when the environment is
 * cleared, and exposes their points and events to other code. It also runs the desktop camera
 * glide to a teleport point. It keeps the free-teleport hand-menu button's toggle in step with
 * FreeTeleport, and it forwards network sync requests to SynchronizeTeleportLocations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MellaRix.DesktopMode;
using MellaRix.Networking;
using MellaRix.UI;
using MellaRix.UI.HandMenu;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Tools.Teleport
{
    [RequireComponent(typeof(SynchronizeTeleportLocations))]
    [RequireComponent(typeof(TeleportLocations))]
    [RequireComponent(typeof(PhysicalTeleport))]
    [RequireComponent(typeof(FreeTeleport))]
    [RequireComponent(typeof(TeleportPointsSwitchер))]
    public class TeleportToolManager : Singleton<TeleportToolManager>, ISynchronizable
    {
        private SynchronizeTeleportLocations _synchronizeTeleportLocations;
        private FreeTeleport _freeTeleport;
        private PhysicalTeleport _physicalTeleport;

        public Action<Vector3> OnTeleport = (x) => { };
        public Action<Vector3, Quaternion> OnPhysicalTeleport = (a, b) => { };

        public Action<bool> OnEditTeleportPoint = (x) => { };
        public Action<Guid> ChangeTeleportPoint = (x) => { };
        public Action<PointTeleport> OnNewLocations = (x) => { };
        public Action<PointTeleport> OnRemoveTeleportPoint = (x) => { };

        public bool ActivePoint = false;
        public Material TeleportMaterial;
        private TeleportLocations _teleportLocations;
        private TeleportPointsSwitchер _teleportPointsSwitchер;

        public TeleportPointsSwitchер TeleportPointsSwitchер
        {
            get { return _teleportPointsSwitchер; }
            private set { }
        }
        
        public Action<bool> OnPlaneVisible = (x) => { };

        private HandMenuButtonBase _freeTeleportHandButton;
        /// <summary>
        /// Set only by OpenMenu, and only when the Teleport menu opens with a Free button already
        /// cached. Every other menu opening resets it, which stops button updates.
        /// </summary>
        private bool _freeTeleportInitialize;

        public PointTeleport GetTeleportPoint(Guid pointID)
        {
            return _teleportLocations.GetTeleportPoint(pointID);
        }

        /// <summary>
        /// Returns null when there is no FreeTeleport component or it has no point. The setter has
        /// no such check.
        /// </summary>
        public GameObject TeleportPoint
        {
            get
            {
                if (_freeTeleport == null)
                    return null;
                if (_freeTeleport.TeleportPoint == null)
                    return null;
                return _freeTeleport.TeleportPoint;
            }
            set { _freeTeleport.TeleportPoint = value; }
        }

        public PointTeleport CurrentTeleportPoint
        {
            get { return _teleportLocations.CurrentTeleportPoint; }
            protected set { }
        }

        public List<PointTeleport> TeleportPoints
        {
            get { return _teleportLocations.GetTeleportPoints(); }
            protected set { }
        }
        
        public bool Enabled { get; internal set; }
        
        public Action OnTeleportPointsUpdated { get; internal set; }


        /// <summary>
        /// base.Awake runs first, then the event subscriptions, then the component wiring.
        /// </summary>
        private void Awake()
        {
            base.Awake();
            Singleton<ApplicationManager>.Instance.OnEnvironmentCleared += ClearEnvironment;
            Singleton<HandMenuManager>.Instance.OnOpenMenu += OpenMenu;

            InitializeElement();
        }

        /// <summary>
        /// Stops any glide still running, so only one coroutine moves the camera at a time.
        /// </summary>
        public void ViewerTeleportPoint(PointTeleport teleportPoint)
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }

            _coroutine = StartCoroutine(ViewerPoint(teleportPoint));
        }

        private Coroutine _coroutine;

        /// <summary>
        /// Moves the PC camera each frame toward eye height, 1.7 units above the point, and toward
        /// the point's rotation. The step is the fraction Speed·deltaTime·2 of the remaining gap.
        /// For example, Speed 5 at 0.02 s per frame covers 20% of the gap each frame. The loop ends
        /// once the camera is within 0.005 units and 1 degree.
        /// </summary>
        private IEnumerator ViewerPoint(PointTeleport teleportPoint)
        {
            yield return null;

            float _epsilonPos = .005f;
            float _epsilonRot = 1f;
            float distance = float.MaxValue;
            float angle = float.MaxValue;

            Vector3 position = Vector3.zero;
            Quaternion rotation = Quaternion.identity;
            Vector3 humanEyesPosition = teleportPoint.Position + Vector3.up * 1.7f;

            do
            {
                // Once within tolerance, position keeps its last value, so the camera stops
                // drifting along that axis while rotation finishes.
                if (distance > _epsilonPos)
                {
                    position = Vector3.Lerp(Singleton<MainCamera<PCCamera>>.Instance.transform.position,
                        humanEyesPosition,
                        Singleton<DesktopInputManager>.Instance.Speed * Time.deltaTime * 2);
                }

                if (angle > _epsilonRot)
                {
                    rotation =
                        Quaternion.Lerp(Singleton<MainCamera<PCCamera>>.Instance.transform.rotation,
                            teleportPoint.Rotation,
                            Singleton<DesktopInputManager>.Instance.Speed * Time.deltaTime * 2);
                }

                Singleton<MainCamera<PCCamera>>.Instance.transform.SetPositionAndRotation(position, rotation);
                distance = Vector3.Distance(Singleton<MainCamera<PCCamera>>.Instance.transform.position,
                    humanEyesPosition);
                angle = Quaternion.Angle(Singleton<MainCamera<PCCamera>>.Instance.transform.rotation,
                    teleportPoint.Rotation);

                yield return null;
            } while (distance > _epsilonPos || angle > _epsilonRot);

            yield return null;
        }

        public void CreateTeleportationPointInFrontOfCamera()
        {
            _teleportLocations.CreateTeleportationPointInFrontOfCamera();
        }

        void OpenMenu(HandMenuTypes menu)
        {
            _freeTeleportInitialize = false;

            if (menu != HandMenuTypes.Teleport)
                return;

            if (!Singleton<HandMenuManager>.Instance.IsHandMenuButtonExist(HandMenuTypes.Teleport,
                HandMenuButtonTypes.Free))
                return;

            // If the submenus are not initialized yet, a button cached on an earlier opening is
            // reused.
            if (Singleton<HandMenuManager>.Instance.IsSubMenusInitialize)
                _freeTeleportHandButton = Singleton<HandMenuManager>.Instance.GetButtonBase(HandMenuTypes.Teleport,
                    HandMenuButtonTypes.Free, out _);

            _freeTeleportInitialize = _freeTeleportHandButton != null;
        }

        private void InitializeElement()
        {
            _freeTeleport = GetComponent<FreeTeleport>();
            _physicalTeleport = GetComponent<PhysicalTeleport>();
            _teleportLocations = GetComponent<TeleportLocations>();
            _synchronizeTeleportLocations = GetComponent<SynchronizeTeleportLocations>();
            _teleportPointsSwitchер = GetComponent<TeleportPointsSwitchер>();

            _freeTeleport.Initialize(this);
            _physicalTeleport.Initialize(this);
            _teleportPointsSwitchер.Initialize(this, _teleportLocations);
            _teleportLocations.Initialize(this, _synchronizeTeleportLocations);
            // The locations and sync components each receive the other, so both can reach the
            // shared point list.
            _synchronizeTeleportLocations.Initialize(this, _teleportLocations);
        }
        
        private void ClearEnvironment()
        {
            _freeTeleport.ClearEnvironment();
            _physicalTeleport.ClearEnvironment();
            _teleportLocations.ClearEnvironment();
            _teleportPointsSwitchер.ClearEnvironment();
            _synchronizeTeleportLocations.ClearEnvironment();
        }

        /// <summary>
        /// Sends the free-teleport marker's world position with identity rotation to
        /// OnPhysicalTeleport subscribers.
        /// </summary>
        public void FreePhysicalTeleport()
        {
            var newPosition = TeleportPoint.transform.position;

            OnPhysicalTeleport.Invoke(newPosition, Quaternion.identity);
        }

        /// <summary>
        /// The plane's visibility follows the enable flag before free teleport is switched on or
        /// off.
        /// </summary>
        public void FreeTeleportEnable(bool enable)
        {
            _teleportLocations.PlaneVisible(enable);

            if (enable)
                ActiveFreeTeleport();
            else
                DeactiveFreeTeleport();
        }


        private void ActiveFreeTeleport()
        {
            _freeTeleport.SetActive();

            if (_freeTeleportInitialize)
            {
                if (!_freeTeleportHandButton.IsToggled)
                    _freeTeleportHandButton.SetToggleEnable(true);
            }
        }

        /// <summary>
        /// While free teleport is in use, the toggle is re-applied whenever the button's color
        /// disagrees with its toggled state. A toggled button still showing its default color is
        /// set on again, and an untoggled button with a non-default color is set off.
        /// </summary>
        private void Update()
        {
            if (_freeTeleport.IsUsed && _freeTeleportInitialize)
            {
                if (_freeTeleportHandButton.IsToggled && _freeTeleportHandButton.IsDefaultColor())
                    _freeTeleportHandButton.SetToggleEnable(true);

                else if (!_freeTeleportHandButton.IsToggled && !_freeTeleportHandButton.IsDefaultColor())
                    _freeTeleportHandButton.SetToggleEnable(false);
            }
        }

        private void DeactiveFreeTeleport()
        {
            _freeTeleport.SetDeactive();

            if (_freeTeleportInitialize)
            {
                if (_freeTeleportHandButton.IsToggled)
                    _freeTeleportHandButton.SetToggleEnable(false);
            }
        }

        /// <summary>
        /// Looks up the network user for the actor number and sends its player to the locations
        /// sync.
        /// </summary>
        public void Synchronize(int actorNumber)
        {
            var player = Singleton<NetworkUserManager>.Instance.GetNetworkUser(actorNumber).Player;

            _synchronizeTeleportLocations.Synchronize(player);
        }
    }
}
