/*
 * Copies the room code to the system clipboard and shows a notification, either a TMP_Text or an
 * Image on NotificationObject, that fades in and out as Update changes its alpha each frame.
 * CopyRoomCodeToClipboard resets the colour and calls CopyToClipboardText, which starts the fade.
 * Update hides the object when the fade is done.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class CopyToClipboard : MonoBehaviour
    {
        public GameObject NotificationObject;
        private Color NotificationColor;
        public TMP_Text RoomCodeText;
        private int _direction = 0;
        private bool _textIsCopied = false;
        private Color _defaultColor;

        /// <summary>
        /// Stores the notification's starting colour so that each new room-code copy restarts from
        /// it.
        /// </summary>
        protected void Awake()
        {
            NotificationObject.SetActive(false);

            if (NotificationObject.TryGetComponent(out TMP_Text NotificationText))
            {
                _defaultColor = NotificationText.color;
            }
            else
            {
                if (NotificationObject.TryGetComponent(out Image NotificationImage))
                {
                    _defaultColor = NotificationImage.color;
                }
            }
        }

        protected void Update()
        {
            if (_textIsCopied)
            {
                // Alpha climbs at one unit per second from 0.5 and turns downward once it reaches
                // 1. Falling from 1, it passes -1 two seconds later, and the object is then
                // hidden. The whole cycle lasts about 2.5 seconds.
                if (NotificationColor.a >= 1f && _direction > 0)
                {
                    _direction = -1;
                }
                if (NotificationColor.a < -1f)
                {
                    NotificationObject.SetActive(false);
                    _textIsCopied = false;
                }
                NotificationColor += new Color(0, 0, 0, _direction * Time.deltaTime);

                if (NotificationObject.TryGetComponent(out TMP_Text NotificationText))
                {
                    NotificationText.color = NotificationColor;
                }
                else
                {
                    if (NotificationObject.TryGetComponent(out Image NotificationImage))
                    {
                        NotificationImage.color = NotificationColor;
                    }
                }
            }
        }

        public void CopyRoomCodeToClipboard()
        {
            if (UserPermissions.IsInOnlineRoom)
            {
                NotificationColor = _defaultColor;
                CopyToClipboardText(RoomCodeText.text);
                NotificationObject.SetActive(true);
            }
        }
        /// <summary>
        /// Copy text to clipboard
        /// </summary>
        /// <param name="copy">Text to copy in Clipboard</param>
        public void CopyToClipboardText(string copy)
        {
            // TextEditor.Copy writes the selected text to the system clipboard, so all of the text
            // is selected first.
            TextEditor tempText = new TextEditor();
            tempText.text = copy;
            tempText.SelectAll();
            tempText.Copy();
            _textIsCopied = true;
            _direction = 1;
            // Keeps the current NotificationColor's RGB. A caller other than
            // CopyRoomCodeToClipboard therefore gets whatever colour the previous fade left.
            NotificationColor = new Color(NotificationColor.r, NotificationColor.g, NotificationColor.b, 0.5f);
        }
    }
}
