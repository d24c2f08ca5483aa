using MellaRix.Localization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;
using UnityEngine.XR.Interaction.Toolkit;

namespace MellaRix.UI
{
    /// <summary>
    /// Person configuration menu for setting up the height.
    /// </summary>
    public class PersonConfiguration : ScreenPage
    {
        #region Editor Setup

        [Header("Localization Elements")]

        public TMPro.TMP_Text Headline;
        public TMPro.TMP_Text ConfigurationText;

        [Space(10)]
        public Button ButtonUp;
        public Button ButtonDown;

        [Space(10)]
        public Button ButtonStart;
        #endregion

        /// <summary>
        /// Standart height
        /// </summary>
        private int _configuratedHeight = 175;

        /// <summary>
        /// distance between eyes and tracked point on head
        /// </summary>
        private int _EyeHeadDistance = 10;

        /// <summary>
        /// max height
        /// </summary>
        private int _maxHeight = 220;

        /// <summary>
        /// min height
        /// </summary>
        private int _minHeight = 80;

        /// <summary>
        /// update step
        /// </summary>
        private int _step = 1;

        /// <summary>
        /// Override of menu page awake method
        /// </summary>
        private void Awake()
        {
            PagesType = ScreenPages.PersonConfiguration;
            
            ButtonUp.onClick.AddListener(delegate
            {
                // The height stays within 80..220 cm in steps of 1. The check runs before the
                // increment, so with a larger step the value could pass the limit by one step.
                if (_configuratedHeight < _maxHeight) { UpdateHeight(_configuratedHeight += _step); }
            });
            ButtonDown.onClick.AddListener(delegate
            {
                if (_configuratedHeight > _minHeight) { UpdateHeight(_configuratedHeight -= _step); }
            });
            ButtonStart.onClick.AddListener(ConfigureHeight);
            
            // change tracking origin mode to device
            MainCamera<VRCamera>.Instance.GetComponentInParent<XRRig>().trackingOriginMode = TrackingOriginModeFlags.Device;

            // adjust position to save eye height
            MainCamera<VRCamera>.Instance.transform.parent.transform.localPosition = new Vector3(0, ((_configuratedHeight - _EyeHeadDistance) / 100f) - MainCamera<VRCamera>.Instance.Camera.transform.localPosition.y, 0);
        }

        /// <summary>
        /// On enabling deactivate tools bar
        /// </summary>
        private void OnEnable()
        {
            MyMainMenu.Bar.Interactible = false;
        }

        /// <summary>
        /// Start the Height Configuration
        /// </summary>
        private void ConfigureHeight()
        {
            // Unlike the Awake offset, this also cancels the camera's x and z, which re-centres
            // the user over the rig origin.
            MainCamera<VRCamera>.Instance.transform.parent.transform.localPosition = new Vector3(-MainCamera<VRCamera>.Instance.Camera.transform.localPosition.x
                                                                                                                , ((_configuratedHeight - _EyeHeadDistance) / 100f) - MainCamera<VRCamera>.Instance.Camera.transform.localPosition.y
                                                                                                                , -MainCamera<VRCamera>.Instance.Camera.transform.localPosition.z);
     
            MyMainMenu.Screen.OpenPage(ScreenPages.WelcomeGreeting);
        }

        /// <summary>
        /// Method to update new height after every Up- or Down-Button-Click
        /// </summary>
        /// <param name="newHeight">new height</param>
        private void UpdateHeight(int newHeight)
        {
            // Only the label changes here; the field itself was already changed by the += or -= in
            // the listener.
            ConfigurationText.text = Singleton<LocalizationManager>.Instance.Messages.CONFIGURATION_HEIGHT.Format(newHeight).Msg;
        }

        /// <summary>
        /// Update the Localization in this page.
        /// Use only localization manger as data source!
        /// </summary>
        public override void UpdateLocalization()
        {
            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_CONFIGURATION.Msg;
            ConfigurationText.text = Singleton<LocalizationManager>.Instance.Messages.CONFIGURATION_HEIGHT.Format(_configuratedHeight).Msg;
            ButtonStart.GetComponentInChildren<TMPro.TMP_Text>(true).text = Singleton<LocalizationManager>.Instance.Messages.B_CONFIRM.Msg;
        }
    }
}
