/*
 * Shows a progress page with an animated bar and status text for three sources: model import
 * progress, CAD export progress and peer network transmission progress. Updates from the peer
 * transmission show the Reset and Cancel buttons, while import and export updates hide them. All
 * three sources feed ProgressUpdate, which ignores updates while the page is inactive. Enabling or
 * disabling the page resets the bar, and Update scrolls the bar texture every frame using the last
 * progress value.
 */
using MellaRix.Data;
using MellaRix.Data.Import;
using MellaRix.Localization;
using MellaRix.Networking.NetworkFile;
using MellaRix.Networking.PeerNetwork;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class DataProgress : ScreenPage
    {
        [Header("Localization")]
        [SerializeField] TMP_Text _headline;

        [Header("Process-Bar")]
        [SerializeField] RectTransform _size;
        [SerializeField] RectTransform _mask;
        [SerializeField] RawImage _image;
        /// <summary>
        /// Scroll rate of the bar texture. The UV x offset is Time.time * _speed wrapped with % 1.
        /// </summary>
        private float _speed = -0.5f;
        /// <summary>
        /// Current progress as a fraction from 0 to 1, derived from the percent passed to
        /// ProgressUpdate.
        /// </summary>
        private float _progress = 0f;

        [Header("Status")]
        [SerializeField] TMP_Text _statusTopline;
        [SerializeField] TMP_Text _statusSubline;
        [SerializeField] TMP_Text _statusPercent;

        [Space(5)]
        public Button ResetButton;
        public Button CancelButton;
        public GameObject ButtonParent;
        /// <summary>
        /// Tracks the button state so EnableButton and DisableButton only touch the UI when the
        /// state changes. It starts false, so a first DisableButton call does nothing.
        /// </summary>
        private bool _isButtonEnable;

        private void Awake()
        {
            PagesType = ScreenPages.DataProgress;
            Singleton<ModelImportBase>.Instance.OnImportProgress += ICADProgressUpdate;
            Singleton<ICADExportManager>.Instance.OnExportProgress.AddListener(ICADProgressUpdate);
            Singleton<PeerNetworkManager>.Instance.OnTransmissionProgress += WebRTCProgressUpdate;
            ResetButton.onClick.AddListener(OnResetButton);
            CancelButton.onClick.AddListener(OnCancelButton);
        }

        private void EnableButton()
        {
            if (!_isButtonEnable)
            {
                _isButtonEnable = true;
                ResetButton.interactable = _isButtonEnable;
                CancelButton.interactable = _isButtonEnable;
                ButtonParent.SetActive(_isButtonEnable);
            }
        }

        private void DisableButton()
        {
            if (_isButtonEnable)
            {
                _isButtonEnable = false;
                ResetButton.interactable = _isButtonEnable;
                CancelButton.interactable = _isButtonEnable;
                ButtonParent.SetActive(_isButtonEnable);
            }
        }

        private void OnCancelButton()
        {
            ResetImportProgress();
            // Order of steps: the bar is cleared, the import is cancelled through the menu
            // switcher, peers in AutoConnect are switched to None, and the connection to the
            // master is stopped.
            Singleton<MenuSwitcher>.Instance.MenuImportCancel();
            Singleton<PeerManager>.Instance.SwitchPeersLocalStatus(PeerUIStatus.AutoConnect, PeerUIStatus.None);
            Singleton<PeerNetworkManager>.Instance.StopConnectToMaster();
        }

        private void OnResetButton()
        {
            ResetImportProgress();
            // Resets the current file data and passes a fixed reason text.
            Singleton<FileManager>.Instance.ResetFileData("The file was restarted by the user");
        }

        private void OnEnable()
        {
            EnableButton();
            ResetImportProgress();
        }

        private void OnDisable()
        {
            DisableButton();
            ResetImportProgress();
        }

        private void ResetImportProgress()
        {
            _progress = 0f;
            if (_image != null)
            {
                // A zero-size UV rect shows none of the texture. Update keeps the width at 0 until
                // progress rises again.
                _image.uvRect = new Rect(new Vector2(0f, 0f), new Vector2(0f, 0f));
            }
        }

        void WebRTCProgressUpdate(float progress, string statusTopline, string statusSubline)
        {
            EnableButton();
            ProgressUpdate(progress, statusTopline, statusSubline);
        }

        void ICADProgressUpdate(ProgressContainer status)
        {
            // Unpacks the container and forwards it to the float overload.
            ICADProgressUpdate(status.Percent, status.StatusTopline, status.StatusSubline);
        }

        void ICADProgressUpdate(float progress, string statusTopline, string statusSubline)
        {
            DisableButton();
            ProgressUpdate(progress, statusTopline, statusSubline);
        }

        private void ProgressUpdate(float progress, string statusTopline, string statusSubline)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            // progress is a percent: 45 gives _progress 0.45, and any value above 100 is capped at
            // 1.
            _progress = Mathf.Min(progress / 100f, 1f);
            // The mask width is that fraction of the full bar width. For example, 0.45 of a
            // 400-unit bar gives 180.
            _mask.sizeDelta = new Vector2(_size.rect.width * _progress, _mask.sizeDelta.y);
            // The texture repeats 4 * _progress times across the visible bar. Both the mask width
            // and the repeat count scale with progress, so each repeat keeps the same on-screen
            // width.
            _image.uvRect = new Rect(new Vector2(Time.time * _speed % 1f, 0f), new Vector2(4f * _progress, 0.8f));
            // P2 formats the fraction as a percent with two decimals, so 0.45 shows as 45.00 % in
            // the current culture's style.
            _statusPercent.text = string.Format("{0:P2}", _progress);
            _statusTopline.text = statusTopline;
            _statusSubline.text = statusSubline;
        }

        void Update()
        {
            // Re-applied every frame so the texture keeps scrolling between progress events.
            _image.uvRect = new Rect(new Vector2(Time.time * _speed % 1f, 0f), new Vector2(4f * _progress, 0.8f));
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            _headline.text = Singleton<LocalizationManager>.Instance.Messages.H_DATA.Msg;
        }
    }
}
