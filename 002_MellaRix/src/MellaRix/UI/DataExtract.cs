/*
 * Offers two buttons that open the Android storage-access picker, one for a file and one for a
 * folder. While the picker is open, the screen pages are closed. When it closes, the import page
 * is opened, and if that page came up active, its file browser is shown so the user can keep
 * selecting files. The rest of the code fills labels, tooltips and button texts with localized
 * strings.
 */
using MellaRix.Android;
using MellaRix.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class DataExtract : ScreenPage
    {
        public TMP_Text Headline;
        public TMP_Text ExtractFileLabel;
        public TMP_Text ExtractFileTooltip;
        public Button ExtractFileButton;
        public TMP_Text ExtractFileBottonText;
        public TMP_Text ExtractFolderLabel;
        public TMP_Text ExtractFolderTooltip;
        public Button ExtractFolderButton;
        public TMP_Text ExtractFolderBottonText;

        private void Awake()
        {
            PagesType = ScreenPages.DataExtract;
        }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            ExtractFileButton.onClick.AddListener(Singleton<AndroidManager>.Instance.PickerSAF.OpenFilePicker);
            ExtractFolderButton.onClick.AddListener(Singleton<AndroidManager>.Instance.PickerSAF.OpenFolderPicker);
            // The two events bracket a picker session: SAFOpen clears the screen and SAFClosed
            // hands control to the DataImport page.
            Singleton<AndroidManager>.Instance.PickerSAF.OnSAFOpen += SAFOpen;
            Singleton<AndroidManager>.Instance.PickerSAF.OnSAFClosed += SAFClosed;
        }

        private void SAFOpen()
        {
            MyMainMenu.Screen.ClosePages();
        }

        private void SAFClosed()
        {
            // The result of OpenPage is cast to DataImport. IsActive is checked so that the
            // browser is only opened on a page that is actually shown.
            DataImport dataImport = MyMainMenu.Screen.OpenPage(ScreenPages.DataImport) as DataImport;
            if (dataImport.IsActive)
            {
                dataImport.OpenFileBrowser();
            }
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            // Every text, including the headline shared with the other data pages, is read from
            // the current localization messages.
            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_DATA.Msg;
            ExtractFileLabel.text = Singleton<LocalizationManager>.Instance.Messages.EXTRACT_FILE.Msg;
            ExtractFileTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_EXTRACT_FILE.Msg;
            ExtractFileBottonText.text = Singleton<LocalizationManager>.Instance.Messages.B_EXTRACT_FILE.Msg;
            ExtractFolderLabel.text = Singleton<LocalizationManager>.Instance.Messages.EXTRACT_FOLDER.Msg;
            ExtractFolderTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_EXTRACT_FOLDER.Msg;
            ExtractFolderBottonText.text = Singleton<LocalizationManager>.Instance.Messages.B_EXTRACT_FOLDER.Msg;
        }
    }
}
