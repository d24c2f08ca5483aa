/*
 * Drives the page that saves or copies the currently open file. The Save and Copy buttons lock bar
 * switching, build a target path from the open file's path, and pick a network or local route
 * depending on whether that path is a UNC path. Each route records its target in _savePath before
 * calling FileManager, and the callbacks read it back to report the result. A failed network
 * attempt falls back to a local path and retries locally.
 */
using MellaRix.Localization;
using MellaRix.Networking.NetworkFile;
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI {
    public class DataSave : ScreenPage {
        public TMP_Text Headline;
        public TMP_Text Message;
        public Button SaveButton;
        public Button CopyButton;

        public TMP_Text SaveButtonText;
        public TMP_Text CopyButtonText;

        /// <summary>
        /// Target of the operation in flight. Every On* starter writes it before calling
        /// FileManager, so the callbacks, which receive no path, can show or convert it.
        /// </summary>
        private string _savePath = "";

        /// <summary>
        /// MenuScreen.Initialize keys pages by PagesType and skips pages still at None, so this
        /// must be set for the page to be reachable.
        /// </summary>
        private void Awake() {
            PagesType = ScreenPages.DataSave;
        }

        protected override void InitializeLocal() {
            base.InitializeLocal();

            SaveButton.onClick.AddListener(ConfirmSave);
            CopyButton.onClick.AddListener(ConfirmCopy);

            Singleton<MainMenuManager>.Instance.OnSyncMessages += SyncPageClose;
        }

        private void OnEnable() {
            // Each time the page is shown it is reset to the initial prompt, which replaces any
            // result message from an earlier save.
            OpenSaveRequest();
        }

        /// <summary>
        /// Update for put in translated Texts
        /// </summary>
        public override void UpdateLocalization() {
            base.UpdateLocalization();

            SaveButtonText.text = Singleton<LocalizationManager>.Instance.Messages.B_DATA_SAVE.Msg;
            CopyButtonText.text = Singleton<LocalizationManager>.Instance.Messages.B_DATA_COPY.Msg;
        }

        private void OpenSaveRequest() {

            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_DATA.Msg;
            Message.text = Singleton<LocalizationManager>.Instance.Messages.SAVE_OPEN_FILE.Msg;
            SaveButton.gameObject.SetActive(true);
            // Online joiners see the Save button but cannot press it; Copy is not restricted here.
            SaveButton.interactable = !UserPermissions.IsOnlineJoiner;

            UpdataUIElement();
        }

        private void SyncPageClose() {
        }

        /// <summary>
        /// Update UI-Element for Left Menu (not using an Layout Group!)
        /// </summary>
        public override void UpdataUIElement() {

            // Skipped while the page is inactive or has no menu; OpenSaveRequest runs it again
            // whenever the page is enabled.
            if (!gameObject.activeSelf) {
                return;
            }
            if (MyMainMenu == null) {
                return;
            }

            RectTransform MessageRectTransform = Message.transform.parent.GetComponent<RectTransform>();
            // Only x and width of the message's parent change and y is kept: with the left menu
            // visible the panel starts at 290 and is 1340 wide, otherwise it sits at 0 with the
            // full 1920 width.
            if (MyMainMenu.Left.isActiveAndEnabled) {
                MessageRectTransform.anchoredPosition = new Vector2(290, MessageRectTransform.anchoredPosition.y);
                MessageRectTransform.sizeDelta = new Vector2(1340, MessageRectTransform.sizeDelta.y);
            } else {
                MessageRectTransform.anchoredPosition = new Vector2(0, MessageRectTransform.anchoredPosition.y);
                MessageRectTransform.sizeDelta = new Vector2(1920, MessageRectTransform.sizeDelta.y);
            }
        }

        private void ConfirmSave() {
            // Bar switching stays locked until a local attempt succeeds or fails, or a network
            // attempt succeeds.
            MyMainMenu.Bar.SwitchAllowed = false;
            LocalSave();
        }

        private void ConfirmCopy() {
            MyMainMenu.Bar.SwitchAllowed = false;
            LocalCopy();
        }

        private void LocalCopy() {
            Debug.Log("FileManager.Instance.GetFileData.Path = " + FileManager.Instance.GetFileData.Path);
            string tempPath = IOUtility.GetCopy(FileManager.Instance.GetFileData.Path);

            Copy(tempPath);
        }

        private void Copy(string pathSave) {
            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_DATA.Msg;
            Message.text = Singleton<LocalizationManager>.Instance.Messages.SAVE_PROCESS.Msg;
            // UNC targets get a date-stamped name and use the network route, whose failure handler
            // retries locally; other paths are written directly.
            if (IOUtility.IsUncPath(pathSave)) {
                pathSave = IOUtility.GetPathWithDate(pathSave);
                OnCopyNetwork(pathSave);
            }
            else {
                 OnCopy(pathSave);
            }
        }

        private void Save(string pathSave) {
            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_DATA.Msg;
            Message.text = Singleton<LocalizationManager>.Instance.Messages.SAVE_PROCESS.Msg;
            if (IOUtility.IsUncPath(pathSave)) {
                pathSave = IOUtility.GetPathWithDate(pathSave);
                OnSaveNetwork(pathSave);
            }
            else {
                OnSave(pathSave);
            }
        }

        private void LocalSave() {
            string tempPath = IOUtility.GetPathWithOurExtension(FileManager.Instance.GetFileData.Path);

            Save(tempPath);
        }

        /// <summary>
        /// The UNC target is turned into a local file path, the SaveProcess suppression is lifted
        /// and the network failure is reported with that path. The save is then retried locally,
        /// where the local callbacks take over.
        /// </summary>
        private void OnNetworkSaveFailed(Exception exception) {
            _savePath = IOUtility.GetLocalFilePath(_savePath);
            UserMenuSuppress.MenuIsNotSuppressedBy(MenuSuppressType.SaveProcess);
            MenuSwitcher.SaveFaledNetwork(MyMainMenu,_savePath);
            OnSave(_savePath);
        }

        private void OnNetworkCopyFailed(Exception exception) {
            _savePath = IOUtility.GetLocalFilePath(_savePath);
            UserMenuSuppress.MenuIsNotSuppressedBy(MenuSuppressType.SaveProcess);
            MenuSwitcher.SaveFaledNetwork(MyMainMenu, _savePath);
            OnCopy(_savePath);
        }


        private void OnSaveNetwork(string pathSave) {
            _savePath = pathSave;

            FileManager.Instance.Save(pathSave, (_) => OnNetworkSaveFinished(), OnNetworkSaveFailed);
        }

        private void OnCopyNetwork(string pathSave) {
            _savePath = pathSave;

            // Copy shares OnNetworkSaveFinished with the save route, so a successful network copy
            // is reported the same way as a network save.
            FileManager.Instance.Copy(pathSave, (_) => OnNetworkSaveFinished(), OnNetworkCopyFailed);
        }

        private void OnCopy(string pathSave) {
            _savePath = pathSave;

            FileManager.Instance.Copy(pathSave, (_) => OnLocalSaveFinished(), OnLocalSaveFailed);
        }

        private void OnSave(string pathSave) {
            _savePath = pathSave;

            FileManager.Instance.Save(pathSave,(_) => OnLocalSaveFinished(), OnLocalSaveFailed);
        }

        /// <summary>
        /// Unlocks bar switching and lifts the SaveProcess suppression before MenuSwitcher shows
        /// the outcome; Message is left unchanged here.
        /// </summary>
        private void OnNetworkSaveFinished() {
            MyMainMenu.Bar.SwitchAllowed = true;
            UserMenuSuppress.MenuIsNotSuppressedBy(MenuSuppressType.SaveProcess);
            MenuSwitcher.SaveSucceededNetwork(MyMainMenu,_savePath);
        }


        private void OnLocalSaveFinished() {
            MyMainMenu.Bar.SwitchAllowed = true;
            string line = "\r\n";
            Message.text = Singleton<LocalizationManager>.Instance.Messages.SAVE_SUCCEEDED_LOCAL.Msg + line + line + _savePath;
        }

        private void OnLocalSaveFailed(Exception exception) {
            MyMainMenu.Bar.SwitchAllowed = true;          
            // OpenSaveRequest is handed to MenuSwitcher as the callback, so the failure handling
            // can bring this page back to its initial prompt.
            MenuSwitcher.SaveFailedLocal(MyMainMenu, _savePath,OpenSaveRequest);
        }
    }
}
