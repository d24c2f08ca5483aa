using CAD2VR.UnityExport;
using MellaRix;
using MellaRix.Configuration;
using MellaRix.Ergonomics;
using MellaRix.Licensing;
using MellaRix.Localization;
using MellaRix.Moduls;
using MellaRix.Moduls.MTM;
using MellaRix.Networking;
using MellaRix.Networking.NetworkFile;
using MellaRix.Networking.NetworksBridge;
using MellaRix.Networking.PeerNetwork;
using MellaRix.Module;
using MellaRix.Rendering;
using MellaRix.Tools;
using MellaRix.Tools.Screenshot;
using MellaRix.Tools.SelectionTool;
using MellaRix.UI;
using MellaRix.XRMode;
using Photon.Pun;
using Photon.Realtime;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class UserPermissions
{
    static readonly string KNOWLEDGE_BASE_MILAREN = "https://partner-help.example/getting-started/";
    static readonly string KNOWLEDGE_BASE_GENERAL_DEU = "https://help-de.example";
    static readonly string KNOWLEDGE_BASE_GENERAL_ENG = "https://help-en.example";
    public static bool IsPCVR
    {
        get { return IsAndroidEditor || !IsAndroid; }
    }

    public static bool IsAndroidEditor
    {
        get { return IsAndroid && IsEditor; }
    }

    public static bool IsAndroid
    {
        get
        {
#if UNITY_ANDROID && !UNITY_EDITOR
            return true;
#else
            return false;
#endif
        }

    }
    public static LicenseType MasterLicense
    {
        get { return Singleton<WorkPermissionManager>.Instance.MasterLicense; }
    }

    public static bool IsOnlineMaster
    {
        get { return IsInOnlineRoom && IsMaster; }
    }

    public static bool IsOnlineJoiner
    {
        get { return IsInOnlineRoom && !IsMaster; }
    }

    public static bool IsEditor
    {
        get { return false; }
    }

    public static bool IsInOfflineRoom
    {
        get { return InRoom && IsOffline; }
    }

    public static bool InRoom
    {
        get { return PhotonNetwork.InRoom; }
    }

    public static bool IsInOnlineRoom
    {
        get { return InRoom && IsOnline; }
    }

    public static bool IsInLobby
    {
        get { return IsOnline && !InRoom; }
    }
    public static bool IsOnline
    {
        get { return Singleton<NetworkManager>.Instance.Online; }
    }

    public static bool IsConnected
    {
        get { return Singleton<NetworkManager>.Instance.IsConnected; }
    }

    public static bool IsFileInEnvironment
    {
        get { return Singleton<UnityObjectManager>.Instance.SceneRoot != null; }
    }

    public static bool Transmission
    {
        get { return Singleton<UserPermissionsManager>.Instance.CoopTransmission; }
    }

    public static bool IsOffline
    {
        get { return PhotonNetwork.OfflineMode; }
    }

    public static bool IsVRMode
    {
        get { return Singleton<XRManager>.Instance.CurrentMode != XRManager.Mode.Desktop; }
    }
    public static bool IsDesktopMode
    {
        get
        {
            if (IsAndroid == true)
            {
                return false;
            }
            return Singleton<XRManager>.Instance.CurrentMode == XRManager.Mode.Desktop;
        }
    }

    public static bool IsMaster
    {
        get { return PhotonNetwork.IsMasterClient; }
    }

    public static bool IsPeerHost
    {
        get { return IsInOnlineRoom && Singleton<PeerManager>.Instance.IsLocalPeerHost; }
    }

    public static bool IsAloneInRoom
    {
        get { return Singleton<NetworkUserManager>.Instance.NetworkUsers.Count == 0; }
    }

    public static bool IsConnectToHostPeer
    {
        get
        {
            if (Singleton<PeerManager>.Instance.IsLocalPeerHost == true)
            {
                return false;
            }
            Peer peerHost = Singleton<PeerManager>.Instance.HostPeer;
            if (peerHost == null)
            {
                return false;
            }
            var rtcPeerConnections = Singleton<PeerNetworkManager>.Instance.RtcPeerConnections;
            if(rtcPeerConnections == null)
            {
                return false;
            }
            return rtcPeerConnections.ContainsKey(peerHost);
        }
    }

    public static bool IsNotAloneInRoom
    {
        get { return IsOnline && !IsAloneInRoom; }
    }

    public static bool IsOnlineHost
    {
        get { return IsOnline && IsMaster && !IsAloneInRoom; }
    }

    public static bool IsErgoActive
    {
        get { return Singleton<ErgonomicsSystem>.Instance.IsErgonomyActive; }
    }
    public static bool IsMasterClient
    {
        get { return !IsInOnlineRoom || IsMaster; }
    }

    public static bool ReadyForSaveFile
    {
        get
        {
            if (IsInOnlineRoom == false)
            {
                return false;
            }
            if (IsMaster == false)
            {
                return false;
            }
            return true;
        }
    }

    public static bool IsAddLoadМultipleFilesActive
    {
        get { return UserPermissions.IsModuleActive(ModuleID.AddLoadMultiple); }
    }

    public static bool ReadyForFileTransfer
    {
        get
        {
            if (NetworkBridge.CoopSession == null)
            {
                return false;
            }
            if (NetworkBridge.CoopSession.SessionID == "")
            {
                return false;
            }
            if (Singleton<NetworkManager>.Instance.RoomCode == "")
            {
                return false;
            }
            return NetworkBridge.CoopSession.SessionID == Singleton<NetworkManager>.Instance.RoomCode;
        }
    }

    public static bool IsLicenseFree
    {
        get { return Singleton<ILicenseManager>.Instance.IsFreeVersion; }
    }

    public static bool CheckingEnvironment
    {
        get
        {
            return IsFileInEnvironment && (IsAddLoadМultipleFilesActive == false || IsOnlineMaster || IsLicenseFree || IsAndroid);
        }
    }

    public static bool IsDebugAllowed
    {
        get
        {
            if (IsAndroid == true)
            {
                return false;
            }
            if (IsEditor == false)
            {
                return false;
            }
            return true;
        }
    }
    public static bool MenuBarVRPermissions
    {
        get { return false; }
    }

    public static bool IsJoiner
    {
        get { return IsOnline && !IsMaster && IsNotAloneInRoom; }

    }

    public static bool IsModuleActive(ModuleID module)
    {

        if (Singleton<ModulManager>.Instance.GetCurrentModus.Moduls == null)
        {
            return false;
        }
        return Singleton<ModulManager>.Instance.GetCurrentModus.Moduls.Contains(module);
    }

    public static bool IsSwitchModeActive()
    {
        if (Singleton<ModulManager>.Instance.GetCurrentModus.LicenseType != LicenseType.Free)
        {
            return true;
        }
        return false;
    }

    public static bool IsCurentLicense(LicenseType type)
    {
        if (Singleton<ModulManager>.Instance.GetCurrentModus.LicenseType == type)
        {
            return true;
        }
        return false;
    }

    public static LicenseType CurrentLicense
    {
        get { return Singleton<ModulManager>.Instance.GetCurrentModus.LicenseType; }
    }

    public static bool IsWithPROLicense()
    {
        ModuleElement currentLicense = Singleton<ModulManager>.Instance.GetCurrentModus;
        if (currentLicense.LicenseType == LicenseType.Pro || currentLicense.LicenseType == LicenseType.ProPlus)
        {
            return true;
        }
        return false;
    }

    private static bool IsSelectionAllowed(ModuleElement module)
    {
        return WorkLicense(module.LicenseType);
    }
    public static bool IsInteractiveSelectionAllowed(ModuleElement module)
    {
        if (IsOffline == true && IsSelectionAllowed(module) == true)
        {
            return true;
        }
        if (IsAdmin == true)
        {
            return true;
        }
        return false;
    }

    public static bool PlayerExist(int actorNumber)
    {
        if (PhotonNetwork.CurrentRoom == null)
        {
            return false;
        }
        return PhotonNetwork.CurrentRoom.Players.ContainsKey(actorNumber);
    }

    public static Player GetPlayer(int actorNumber)
    {
        IUser user = Singleton<NetworkUserManager>.Instance.GetNetworkUser(actorNumber);
        if (user == null)
        {
            return null;
        }
        return user.Player;
    }
    public static bool CheckBeforeClosing()
    {
        return IsFileInEnvironment && (IsAddLoadМultipleFilesActive == false || IsOnlineMaster || IsLicenseFree);
    }

    public static bool IsFileFormatContains(string path)
    {
        return FileFormat.XVR.Extensions.Contains(IOUtility.GetFileExtension(path));
    }

    public static bool IsAutoConnectAllowed(Peer peer)
    {
        return peer.UIStatus == PeerUIStatus.AutoConnect;
    }

    public static bool EnterOfflineRoom()
    {
        return !IsInOnlineRoom && !IsInOfflineRoom;

    }

    public static bool Teleportable(RaycastHit mouseSelection)
    {
        if (mouseSelection.collider == null)
        {
            return true;
        }
        if (((LayerMaskUtility.Join(Singleton<CameraManager>.Instance.VisibleCADLayers, LayerMask.NameToLayer("Teleportable")) & (1 << mouseSelection.collider.gameObject.layer)) == 0))
        {
            return true;
        }
        return false;
    }

    public static bool CheckingFiles(List<string> files)
    {
        return files.Count == 1 && IsFileFormatContains(files[0]) && IsInOnlineRoom;
    }

    public static bool IsLocalCollectionAllowed(Peer peer)
    {
        if (peer == null)
        {
            return false;
        }
        if (peer.UIStatus == PeerUIStatus.Suppress)
        {
            return false;
        }
        if (Singleton<PeerNetworkManager>.Instance.Negotiations.ContainsKey(peer.SourceID) == false)
        {
            Singleton<PeerNetworkManager>.Instance.PeerReConnect(peer);
            return false;
        }
        return true;
    }

    static bool GetToolCoopPermissions()
    {
        if (UserPermissions.IsInOnlineRoom && UserPermissions.IsJoiner)
        {
            return false;
        }
        if (IsViewerLicense == true)
        {
            return false;
        }
        return true;
    }

    public static bool MenuBarButtonPermissions(MainMenu MyMainMenu, MenuBarType type)
    {
        switch (type)
        {
            case MenuBarType.Tools:
                return IsToolBarToolsActive();
            case MenuBarType.Work:
                return IsWork();
            case MenuBarType.Mute:
                return IsMute();
            case MenuBarType.Mode:
                return IsMode(MyMainMenu);
            case MenuBarType.Info:
                return IsInfo(MyMainMenu);
            case MenuBarType.Settings:
                return true;
            case MenuBarType.Exit:
                return true;
            case MenuBarType.Data:
                return true;
            case MenuBarType.Coop:
                return IsCoop();
            case MenuBarType.None:
                return false;
        }
        return false;
    }
    private static bool IsCoop()
    {
        if (UserPermissions.IsAndroid == true)
        {
            return false;
        }
        if (IsVRMode == true)
        {
            return false;
        }
        return true;
    }
    private static bool IsInfo(MainMenu myMainMenu)
    {
        if (UserPermissions.IsAndroid == true)
        {
            return false;
        }
        if (myMainMenu.Type != MenuTypes.PC)
        {
            return false;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

    private static bool IsMode(MainMenu myMainMenu)
    {
        if (myMainMenu.Type != MenuTypes.PC)
        {
            return false;
        }
        if (Singleton<XRManager>.Instance.IsVRSystemDetected == false)
        {
            return false;
        }
        if (IsSwitchModeActive() == false)
        {
            return false;
        }
        return true;
    }

    private static bool IsMute()
    {
        return IsInOnlineRoom && !IsInOfflineRoom;
    }

    private static bool IsWork()
    {
        if (IsLicenseFree)
        {
            return false;
        }
        if (IsCurentLicense(LicenseType.Studio))
        {
            return false;
        }
        if (IsOnline == false)
        {
            return false;
        }
        if (!IsFileInEnvironment)
        {
            return false;
        }
        if (!IsMaster)
        {
            return false;
        }
        return !IsToolBarToolsActive();
    }

    public static bool IsToolBarToolsActive()
    {
        if (IsAdmin == false)
        {
            return false;
        }
        if (IsFileInEnvironment == false)
        {
            return false;
        }
        if (GetToolCoopPermissions() == false)
        {
            return false;
        }
        if (UserPermissions.IsAndroid == true)
        {
            return false;
        }
        return true;
    }

    public static void OpenKnowledgeBase()
    {
        if (IsCurentLicense(LicenseType.Studio))
        {
            Application.OpenURL(KNOWLEDGE_BASE_MILAREN);
            return;
        }
        switch (Singleton<LocalizationManager>.Instance.Language)
        {
            case Languages.DEU:
                Application.OpenURL(KNOWLEDGE_BASE_GENERAL_DEU);
                return;
            case Languages.ENG:
                Application.OpenURL(KNOWLEDGE_BASE_GENERAL_ENG);
                return;
        }
    }

    public static int MasterUserID
    {
        get
        {
            if (PhotonNetwork.MasterClient == null)
            {
                return -1;
            }
            return PhotonNetwork.MasterClient.ActorNumber;
        }

    }
    public static int LocalUserID
    {
        get
        {
            if (Singleton<NetworkUserManager>.Instance.LocalUser == null)
            {
                return -1;
            }
            return Singleton<NetworkUserManager>.Instance.LocalUser.ActorNumber;
        }

    }
    public static IUser LocalUser
    {
        get { return Singleton<NetworkUserManager>.Instance.LocalUser; }
    }
    public static string LocalUserName
    {
        get
        {
            if (Singleton<NetworkUserManager>.Instance.LocalUser == null)
            {
                return "";
            }
            return Singleton<NetworkUserManager>.Instance.LocalUser.Name;
        }

    }

    public static bool ReplaceFileData(FileData masterFile)
    {
        if (IsFileInEnvironment == false)
        {
            return true;
        }
        if (Singleton<FileManager>.Instance.GetFileData == null)
        {
            return true;
        }
        if (Singleton<FileManager>.Instance.GetFileData.Hash != masterFile.Hash)
        {
            return true;
        }
        if (IOUtility.GetFileName(Singleton<FileManager>.Instance.GetFileData.Path) != IOUtility.GetFileName(masterFile.Path))
        {
            return true;
        }
        return false;
    }

    public static Player GetLocalPlayer()
    {
        return GetPlayer(LocalUserID);
    }

    public static Player GetMasterPlayer()
    {
        return GetPlayer(MasterUserID);
    }

    public static bool IsMasterPlayer(int actorNumber)
    {
        if (MasterUserID == actorNumber)
        {
            return true;
        }
        return false;
    }

    public static bool IsELVOTOCloud
    {
        get;
        set;
    } = true;

    public static bool HasPermissionToWork
    {
        get
        {
            if (IsMaster == true && IsOffline == true)
            {
                return true;
            }
            if (IsMaster == true && IsOnlineHost == true)
            {
                return true;
            }
            return false;
        }
    }

    public static bool IsAdmin
    {
        get { return PhotonNetwork.LocalPlayer.ActorNumber == AdminActorNumber; }

    }
    public static bool IsAdminOnline
    {
        get { return IsInOnlineRoom && IsAdmin; }
    }
    public static bool IsAdminNotAloneInRoom
    {
        get { return IsAdminOnline && IsNotAloneInRoom; }
    }

    public static int AdminActorNumber
    {
        get { return Singleton<WorkPermissionManager>.Instance.AdminID; }
    }

    public static bool IsDesktopObjectMovement
    {
        get { return IsModuleActive(ModuleID.DesktopObjectMovement); }

    }

    public static bool IsImportInFrontOfCameraActive
    {
        get
        {
            if (IsOnline == true)
            {
                return false;
            }
            if (IsFileInEnvironment == false)
            {
                return false;
            }
            if (IsAddLoadМultipleFilesActive == false)
            {
                return false;
            }
            return true;
        }
    }

    public static bool IsAddFileButtonActive
    {
        get
        {
            if (IsOnline == true)
            {
                return false;
            }
            if (IsFileInEnvironment == false)
            {
                return false;
            }
            if (IsImportButtonActive == false)
            {
                return false;
            }
            if (IsAddLoadМultipleFilesActive == false)
            {
                return false;
            }
            return true;
        }
    }

    public static bool IsImportButtonActive
    {
        get
        {
            if (Singleton<MenuComands>.Instance.SelectedFiles.Count == 0)
            {
                return false;
            }
            if (UserMenuSuppress.IsMenuSuppress == true)
            {
                return false;
            }
            return true;
        }

    }

    public static bool IsBrowseButtonActive
    {
        get
        {
            if (UserMenuSuppress.IsMenuSuppress == true)
            {
                return false;
            }
            if (Singleton<MenuComands>.Instance.SelectedFiles.Count > 0)
            {
                if (IsOnline == true)
                {
                    return false;
                }
                if (IsLicenseFree == true)
                {
                    return false;
                }
                if (IsAndroid == true)
                {
                    return false;
                }
                if (IsAddLoadМultipleFilesActive == false)
                {
                    return false;
                }
            }
            return true;
        }

    }

    public static bool AllowedMultiFileFilter
    {
        get
        {
            if (IsOnline == true)
            {
                return false;
            }
            if (IsViewerLicense == true)
            {
                return false;
            }
            if (IsAndroid == true)
            {
                return false;
            }
            return true;
        }

    }

    public static bool WorkToolPermissions(ToolBarButton type)
    {
        if (WorkTool == false)
        {
            if (type == ToolBarButton.Groupirung)
            {
                return false;
            }
            if (type == ToolBarButton.Delete)
            {
                return false;
            }
            if (type == ToolBarButton.Duplicate)
            {
                return false;
            }

            if (type == ToolBarButton.OnIsolation)
            {
                return false;
            }
            if (type == ToolBarButton.OffIsolation)
            {
                return false;
            }
            if (type == ToolBarButton.Scaling)
            {
                return false;
            }
        }
        return true;
    }

    public static bool WorkTool
    {
        get
        {
            return WorkLicense(CurrentLicense) && !(CurrentLicense == LicenseType.Studio);
        }
    }

    public static bool WorkPermissions
    {
        get { return WorkLicense(CurrentLicense); }

    }

    public static bool IsViewerLicense
    {
        get { return !WorkPermissions; }

    }

    public static bool IsFocusHand
    {
        get
        {
            if (IsAndroid == true)
            {
                return false;
            }
            if (IsDesktopMode == true)
            {
                return false;
            }
            return Singleton<VRDevicesManager>.Instance.IsVIVEHand;
        }
    }

    public static bool IsAdminWork
    {
        get
        {
            if (UserPermissions.IsErgoActive == true)
            {
                return true;
            }
            if (Singleton<SelectionToolManager>.Instance.CurrentSelectionType == SelectionType.Selection)
            {
                return true;
            }
            if (Singleton<MainMenuManager>.Instance.IsWorkActive == true)
            {
                return true;
            }
            if (Singleton<MainMenuManager>.Instance.IsTeleportPointActive == true)
            {
                return true;
            }
            if (Singleton<HandMenuManager>.Instance.IsCurrentMenu(MellaRix.UI.HandMenu.HandMenuTypes.Main) == false)
            {
                return true;
            }
            return false;
        }
    }
    public static int GetRoomMaxPlayers
    {
        get
        {
            ModuleElement currentLicense = Singleton<ModulManager>.Instance.GetCurrentModus;
            if (currentLicense == null)
            {
                return 2;
            }
            if (currentLicense.Moduls == null)
            {
                return 2;
            }
            foreach (ModuleID item in currentLicense.Moduls)
            {
                if (IsModuleIDCOOP(item))
                {
                    return IDModuleCOOP(item);
                }
            }

            return 2;
        }
    }

    public static bool IsJoinerWork
    {
        get
        {
            if(IsOnlineJoiner == false)
            {
                return false;
            }
            if(AdminActorNumber != LocalUserID)
            {
                return false;
            }
            return true;
        }
    }
    public static bool IsScreenshotToolActive
    {
        get
        {
            return Singleton<ScreenShotToolManager>.Instance.Active;
        }
    }
    static bool IsModuleIDCOOP(ModuleID id)
    {
        switch (id)
        {
            case ModuleID.COOP_2:
                return true;
            case ModuleID.COOP_3:
                return true;
            case ModuleID.COOP_4:
                return true;
            case ModuleID.COOP_5:
                return true;
            case ModuleID.COOP_10:
                return true;
            case ModuleID.COOP_25:
                return true;
            case ModuleID.COOP_50:
                return true;
        }
        return false;
    }
    static int IDModuleCOOP(ModuleID id)
    {
        switch (id)
        {
            case ModuleID.COOP_2:
                return 2;
            case ModuleID.COOP_3:
                return 3;
            case ModuleID.COOP_4:
                return 4;
            case ModuleID.COOP_5:
                return 5;
            case ModuleID.COOP_10:
                return 10;
            case ModuleID.COOP_25:
                return 25;
            case ModuleID.COOP_50:
                return 50;
        }
        return 2;
    }

    public static bool IsMTMActive
    {
        get
        {
            if (IsMTMModule() == false)
            {
                return false;
            }
            return Singleton<MTMManager>.Instance.IsModulActive;
        }
    }

    public static bool IsLastSessionAvalible
    {
        get
        {
            if (ConfigManager.Instance.General.Scene.ScenePathEnable == false)
            {
                return false;
            }
            return true;
        }
    }

    public static bool IsMTMModule()
    {
        if(IsOnline)
        {
            return false;
        }
        ModuleElement currentLicense = Singleton<ModulManager>.Instance.GetCurrentModus;
        if (currentLicense == null)
        {
            return false;
        }
        if (currentLicense.Moduls == null)
        {
            return false;
        }
        foreach (ModuleID item in currentLicense.Moduls)
        {
            if (item == ModuleID.MTM)
            {
                return true;
            }
        }
        return false;
    }
    public static bool WorkLicense(LicenseType type)
    {
        return type != LicenseType.Free && type != LicenseType.Viewer;
    }

    public static bool IsColorValid(Color color)
    {
        return !float.IsNaN(color.r)
            && !float.IsNaN(color.g)
            && !float.IsNaN(color.b)
            && !float.IsNaN(color.a)
            && !float.IsInfinity(color.r)
            && !float.IsInfinity(color.g)
            && !float.IsInfinity(color.b)
            && !float.IsInfinity(color.a);
    }

    public static bool IsColorWithinRange(Color color)
    {
        return color.r >= 0 && color.r <= 1
            && color.g >= 0 && color.g <= 1
            && color.b >= 0 && color.b <= 1
            && color.a >= 0 && color.a <= 1;
    }

    public static bool IsValidColor(Color color)
    {
        return IsColorValid(color) && IsColorWithinRange(color);
    }
}
