/*
 * Keeps a single current module selection and rebuilds it when licensing, network room state or
 * admin rights change; the selection holds a license type, a module list and a cooperation mode.
 * Awake builds a default selection first, then subscribes to license, network and permission
 * events. Each event leads to SetModule, which mirrors the selection into serialized fields and
 * raises OnModuleChanged. UserPermissions decides what is built: offline users with a non-Viewer
 * license get their license's modules, an online master with work permission gets the license as
 * HostWork, and otherwise a Viewer selection is built.
 */
using System;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using MellaRix.Licensing;
using MellaRix.Networking;
using MellaRix.Tools;
using Photon.Realtime;

namespace MellaRix.Moduls
{
    public class ModulManager : Singleton<ModulManager>
    {
        /// <summary>
        /// Kann eine ODER mehrere Module haben!
        /// </summary>
        [SerializeField]
        private LicenseType _corentLicense;

        /// <summary>
        /// Mirrors the current selection's module list; SetModule overwrites it on each change.
        /// </summary>
        [SerializeField] private List<Module.ModuleID> _corentModuls = new List<Module.ModuleID>();

        private ModuleElement _curentModule;

        private PhotonView _photonView;
        /// <summary>
        /// Starts as an empty handler so that it can be invoked with no subscribers.
        /// </summary>
        public System.Action<ModuleElement> OnModuleChanged = (x) => { };

        /// <summary>
        /// Never returns null. With no selection yet, each call hands back a new default
        /// ModuleElement, so changes made to it are not kept.
        /// </summary>
        public ModuleElement GetCurrentModus
        {
            get
            {
                if (_curentModule == null)
                    return new ModuleElement();
                return _curentModule;
            }
        }

        /// <summary>
        /// A Viewer license gets a COOP_2 selection: Offline when not online, JoinNotWork when
        /// online. Any other license goes through ModuleUpdata with the current license container.
        /// </summary>
        void CreateDefaultModul()
        {
            if (LicenseModuleManager.Instance.GetActiveLicense() == LicenseType.Viewer)
            {
                ModuleElement element = new ModuleElement(LicenseType.Viewer, new List<Module.ModuleID> { Module.ModuleID.COOP_2 }, COOPType.Offline);

                if (UserPermissions.IsOnline)
                    element.COOPType = COOPType.JoinNotWork;

                SetModule(element);
                return;
            }
            ModuleUpdata(LicenseModuleManager.Instance.CurentLicense);

        }
        private void Awake()
        {
            // The default selection is built before the event subscriptions below, so a module
            // exists even before any event fires.
            base.Awake();
            CreateDefaultModul();

            LicenseModuleManager.Instance.OnLicenseContainer += ModuleUpdata;
            NetworkManager.Instance.OnUserJoined += UserJoined;
            NetworkManager.Instance.OnJoinSuccessful += JoinSuccessful;
            NetworkManager.Instance.OnRoomLeft += RoomLeft;
            NetworkManager.Instance.OnDisconnect += (e) => { CreateDefaultModul(); } ;
            NetworkManager.Instance.OnJoinFailed += (a,b) => { CreateDefaultModul(); };

            WorkPermissionManager.Instance.OnAdminChanged += AdminChanged;
            NetworkManager.Instance.OnConnect += () => {
                if (UserPermissions.IsOffline)
                    RoomLeft();
            };
        }
        /// <summary>
        /// IsAdmin and Master in change
        /// </summary>
        private void AdminChanged()
        {
            // Turns the two flags into a mode: master and admin give HostWork, master alone gives
            // HostNotWork, admin alone gives JoinWork, and neither gives JoinNotWork. Only
            // HostWork reloads the license; the other modes get a Viewer selection holding just
            // ModuleID.None.
            COOPType type = (UserPermissions.IsAdmin) ? COOPType.JoinWork : COOPType.JoinNotWork;
            type = (UserPermissions.IsMaster) ? ((UserPermissions.IsAdmin) ? COOPType.HostWork : COOPType.HostNotWork) : type;

            if (type == COOPType.HostWork)
            {
                ModuleUpdata(LicenseModuleManager.Instance.CurentLicense);
                return;
            }

            SetModule(new ModuleElement(LicenseType.Viewer, new List<Module.ModuleID> { Module.ModuleID.None }, type));
        }


        private void Start()
        {
            if (_curentModule.LicenseType == LicenseType.None)
                CCLogger.LogWarning("No Module selected!");

            _photonView = GetComponent<PhotonView>();
        }

        /// <summary>
        /// New License from Server
        /// </summary>
        /// <param name="container"></param>
        void ModuleUpdata(LicenseContainer container)
        {
            // When online, the passed container is not used: UserJoinedLocal reads the current
            // license from LicenseModuleManager instead.
            if (UserPermissions.IsOnline)
            {
                UserJoinedLocal();
            }
            else
            {
                SetModule(new ModuleElement(container.Licens, container.Moduls, COOPType.Offline));
            }
        }

        void SetModule(ModuleElement module)
        {
            // The serialized mirrors are updated before the checks below, and OnModuleChanged is
            // raised only when the element has a module list.
            _curentModule = module;
            _corentLicense = _curentModule.LicenseType;
            _corentModuls = _curentModule.Moduls;

            if (_curentModule == null)
                return;
            if (_curentModule.Moduls == null)
                return;
            OnModuleChanged(_curentModule);
        }

        void JoinSuccessful()
        {
            // Only online joiners who are not admins rebuild their selection here; UserJoined
            // reuses this path and ignores which player joined.
            if (UserPermissions.IsOnlineJoiner && !UserPermissions.IsAdmin)
                UserJoinedLocal();
        }

        void UserJoined(Player player)
        {
            JoinSuccessful();
        }

        /// <summary>
        /// Change in COOP or Single
        /// </summary>
        void UserJoinedLocal()
        {
            // Only a master with work permission receives the license's modules, as HostWork.
            // Every other case gets a Viewer selection with an empty module list and a mode chosen
            // by master status and work permission.
            if (UserPermissions.IsMaster)
            {
                if (UserPermissions.HasPermissionToWork)
                {
                    LicenseContainer container = LicenseModuleManager.Instance.CurentLicense;
                    SetModule(new ModuleElement(container.Licens, container.Moduls, COOPType.HostWork));
                }
                else
                {
                    SetModule(new ModuleElement(LicenseType.Viewer, new List<Module.ModuleID>(), COOPType.HostNotWork));
                }
            }
            else
            {
                if (UserPermissions.HasPermissionToWork)
                    SetModule(new ModuleElement(LicenseType.Viewer, new List<Module.ModuleID>(), COOPType.JoinWork));
                else
                    SetModule(new ModuleElement(LicenseType.Viewer, new List<Module.ModuleID>(), COOPType.JoinNotWork));
            }
        }

        void RoomLeft()
        {
            CreateDefaultModul();
        }

        [PunRPC]
        void ModuleDistribution(byte[] data)
        {
        }
    }
}
