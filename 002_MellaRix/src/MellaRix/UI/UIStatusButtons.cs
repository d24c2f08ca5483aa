/*
 * Shows a valid or invalid symbol on a status button; both symbols are optional, as each is
 * null-checked. Start stores the Image colour as the default and hides both symbols. SetToValid
 * and SetToInvalid then show one symbol and hide the other, and disabling hides both again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class UIStatusButtons : MonoBehaviour
    {
        /// <summary>
        /// Fully opaque; applied only by SetErrorColor.
        /// </summary>
        public Color ErrorColor = new Color32(247, 169, 167, 255);
        public GameObject Image_OK;
        public GameObject Image_Error;

        private Image _image;
        private Color _defaultColor;

        void Start()
        {
            InstantiateImage();
            HideInvalidSymbol();
            HideValidSymbol();
            SetDefaultColor();
        }

        void InstantiateImage()
        {
            _image = GetComponent<Image>();
            // Captured in Start, so a colour set on the Image before Start becomes the default
            // that SetDefaultColor restores.
            _defaultColor = _image.color;
        }

        private void SetErrorColor()
        {
            _image.color = ErrorColor;
        }

        private void SetDefaultColor()
        {
            _image.color = _defaultColor;
        }

        public void SetToValid()
        {
            // Hiding before showing leaves at most one symbol visible after either call.
            HideInvalidSymbol();
            ShowValidSymbol();
        }

        public void SetToInvalid()
        {
            HideValidSymbol();
            ShowInvalidSymbol();
        }

        private void ShowValidSymbol()
        {
            if ( Image_OK != null ) 
                Image_OK.SetActive( true );
        }

        private void HideValidSymbol()
        {
            if ( Image_OK != null ) 
                Image_OK.SetActive( false );
        }

        private void ShowInvalidSymbol()
        {
            if ( Image_Error != null ) 
                Image_Error.SetActive( true );
        }

        private void HideInvalidSymbol()
        {
            if ( Image_Error != null ) 
                Image_Error.SetActive( false );
        }

        void OnDisable()
        {
            // after disabling UIs, hide symbols on next start
            HideInvalidSymbol();
            HideValidSymbol();
        }
    }
}
