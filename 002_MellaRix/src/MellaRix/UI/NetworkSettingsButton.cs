using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MellaRix.UI
{
    /// <summary>
    /// UI button for selection
    /// </summary>
    [RequireComponent(typeof(Button))]
    [RequireComponent(typeof(Image))]
    public class NetworkSettingsButton : MonoBehaviour
    {
        #region Variables

        /// <summary>
        /// Event on selection active
        /// </summary>
        public System.Action<NetworkButtonType> OnActive = (NetworkButtonType x) => { };

        /// <summary>
        /// Event on select deactive
        /// </summary>
        public System.Action<NetworkButtonType> OnDeactive = (NetworkButtonType x) => { };

        /// <summary>
        /// Type of the Selection Object
        /// </summary>
        public NetworkButtonType NetworkType = NetworkButtonType.None;

        /// <summary>
        /// Color of the defaultButton
        /// </summary>
        public Color DefaultColor = new Color(0.82f, 0.82f, 0.82f, 1f);

        /// <summary>
        /// Color of the activeButton
        /// </summary>
        public Color ActiveColor = new Color(0.69f, 0.9f, 0.86f, 1f);

        /// <summary>
        /// Image of the Button
        /// </summary>
        private Image _image;

        /// <summary>
        /// Button
        /// </summary>
        private Button _button;
     
        /// <summary>
        /// Text in the button
        /// </summary>
        public TMPro.TMP_Text Text;

        /// <summary>
        /// enable button
        /// </summary>
        private bool _enable;
       
        #endregion

        #region default Methods

        /// <summary>
        /// Initialize button
        /// </summary>
        public void InstantiateEvent()
        {
            // Must be called before clicks or colours work; until then SetEnable only stores the
            // flag, because the colour methods return early.
            _image = GetComponent<Image>();
            _button = GetComponent<Button>();

            _button.onClick.AddListener(OnClick);
            SetDeactiveButton();
        }

        /// <summary>
        /// Button clicked
        /// </summary>
        private void OnClick()
        {
            // A click does not toggle state itself. It only reports a request, and the owner is
            // expected to call SetEnable to confirm it.
            if(!_enable)
                OnActive.Invoke(NetworkType);
            else
                OnDeactive.Invoke(NetworkType);
        }

        /// <summary>
        /// Set enable or disable button
        /// </summary>
        /// <param name="enable"></param>
        public void SetEnable(bool enable)
        {
            _enable = enable;

            if(enable)
                SetActiveButton();
            else
                SetDeactiveButton();
        }

        /// <summary>
        /// Set Button color
        /// </summary>
        private void SetActiveButton()
        {
            if(_image == null || _button == null)
                return;

            _image.color = ActiveColor;
            // Text has to be assigned in the inspector; the colour methods do not check it for
            // null.
            Text.color = Color.white;
        }

        /// <summary>
        /// Set Button color
        /// </summary>
        private void SetDeactiveButton()
        {
            if(_image == null || _button == null)
                return;

            _image.color = DefaultColor;
            Text.color = Color.black;
        }

        #endregion
    }
}
