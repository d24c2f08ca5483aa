/*
 * Drives the co-op start panel. On it the player picks host or join mode, enters a name and a
 * five-character session code, sees the server connection state, and then starts, goes offline or
 * exits. InitializeLocal caches the row containers, wires the widgets and network events, and
 * leaves the panel in join mode. PanelEnable resets the code marks and loads the saved name and
 * join codes. Update re-checks the name, the connection and the code every frame, and enables Go
 * only when all three pass and Photon is connected and ready. The mode lives in
 * CoopUIManager.IsJoiner, which SwitchButton sets to the opposite of its argument, and a code that
 * passes is published to CoopUIManager.SessionID.
 */
using MellaRix.Localization;
using MellaRix.Networking;
using MellaRix.Utilities;
using Photon.Pun;
using TMPro;

using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class CoopSessionStart : ScreenPage
    {

        public TMP_Text Headline;
        public TMP_Text SessionTypeSelection;

        public Button Join;
        public Button Host;

        public TMP_Text UsernameLabel;
        public TMP_InputField UsernameInputfieled;
        /// <summary>
        /// Results of the per-frame checks in Update; the three flags, together with Photon's
        /// state, gate the Go button.
        /// </summary>
        private bool _usernameValid = false;
        public GameObject InvalidUsername;

        public TMP_Text SessionIDLabel;
        public TMP_InputField SessionIDInputfield;
        public TMP_Dropdown SessionIDDropdown;
        public Button SessionIDButton;
        private bool _sessinIDValid = false;
        /// <summary>
        /// Code that the last join attempt reported as not existing; while the field still holds
        /// it, IsSessionIDValid rejects it. It is cleared on any edit and on panel enable.
        /// </summary>
        private string _notFoundSessionID;
        public Image InvalidSessionIDImage;
        public TMP_Text InvalidSessionIDMessage;

        public TMP_Text ServerLabel;
        public TMP_Dropdown ServerDropdown;
        private bool _serverValid = false;
        public GameObject ServerDisconnected;
        public GameObject ServerConnected;
        public Color ServerDropdownErrorColor = new Color32(247, 169, 167, 255); // #F7A9A7

        public Button GoButton;
        public Button OfflineButton;
        public Button ExitButton;

        private CapitalLetterInputConverter _inputValidator;

        /// <summary>
        /// InitializeLocal overwrites this with the dropdown's own image color, so the white here
        /// only applies before that.
        /// </summary>
        private Color _serverDropdownDefaultColor = new Color32(255, 255, 255, 255); // #FFFFFF
        private RectTransform _username;
        private RectTransform _sessionID;
        private RectTransform _server;
        /// <summary>
        /// Shift that RepositionedUIButton adds to the three row containers; each call moves them a
        /// further 75 units up.
        /// </summary>
        private Vector2 offsetPositionUI = new Vector2(0f,75f);

        /// <summary>
        /// SwitchButton makes this 800 wide in the host layout, where the generate button shows,
        /// and 1000 wide in the join layout, where the dropdown shows.
        /// </summary>
        public RectTransform InputDropDown;


        private void Awake()
        {
            PagesType = ScreenPages.CoopSessionStart;
            
        }

        private void Start()
        {
            // Both arguments are ignored; any failed room creation puts a fresh code in the field
            // for the next try.
            NetworkManager.Instance.OnRoomCreationFailed += (x, y) =>
            {
                SetNewRoomIDStatus();
            };
        }

        private void SetNewRoomIDStatus()
        {
            SessionIDInputfield.text = NetworkManager.Instance.GenerateRoomCode();
        }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            // On PC menus the exit button is hidden and made non-interactable.
            if (MyMainMenu.Type == MenuTypes.PC)
            {
                ExitButton.gameObject.SetActive(false);
                ExitButton.interactable = false;
            }

            _inputValidator = new CapitalLetterInputConverter();

            // The rows are moved through their containers, found as each label's parent.
            _username = UsernameLabel.transform.parent.GetComponent<RectTransform>();
            _sessionID = SessionIDLabel.transform.parent.GetComponent<RectTransform>();
            _server = ServerLabel.transform.parent.GetComponent<RectTransform>();

            EventReference();

            // Read after wiring, so the tint that UpdateConnectionStatus restores when connected
            // is the one set on the dropdown itself.
            _serverDropdownDefaultColor = ServerDropdown.image.color;

            // Passing false leaves the panel in join mode: IsJoiner becomes true, the dropdown
            // shows and the code field is editable.
            SwitchButton(false);

        }

        /// <summary>
        /// Moves the name, code and server rows by offsetPositionUI; repeated calls add up.
        /// </summary>
        private void RepositionedUIButton()
        {
            _username.anchoredPosition += offsetPositionUI;
            _sessionID.anchoredPosition += offsetPositionUI;
            _server.anchoredPosition += offsetPositionUI;

        }

        private void EventReference()
        {
            SessionIDDropdown.onValueChanged.AddListener(SetSelectionInInputfield);
            SessionIDButton.onClick.AddListener(SessionIDClick);

            // Every typed character passes through the converter's Validate before it reaches the
            // field.
            SessionIDInputfield.onValidateInput += SessionIDImputValue();
            // An edited code may be tried again.
            SessionIDInputfield.onValueChanged.AddListener(x => _notFoundSessionID = null);

            // The name is saved on each change, so PanelEnable reloads the latest typed value.
            UsernameInputfieled.onValueChanged.AddListener(PlayerPrefsManager.Instance.SetUserName);

            GoButton.onClick.AddListener(CoopButtonClick);
            ExitButton.onClick.AddListener(DeactivateCOOP);
            OfflineButton.onClick.AddListener(OfflineButtonClick);

            Join.onClick.AddListener(ToggleToJoin);
            Host.onClick.AddListener(ToggleToHost);

            NetworkManager.Instance.OnJoinFailed += SessionJoinFailed;
            // Both handlers pass the current mode to SwitchButton, which sets IsJoiner to its
            // opposite.
            NetworkManager.Instance.OnJoinSuccessful += () => { SwitchButton(CoopUIManager.IsJoiner); };
            NetworkManager.Instance.OnRoomLeft += () => { SwitchButton(CoopUIManager.IsJoiner); };
        }



        private void DeactivateCOOP()
        {
            MenuComands.Instance.DeactivateCOOPSA();
        }

        private void SessionJoinFailed(short errorCode, string message)
        {
            // Either Photon's GameDoesNotExist code or the matching message text marks the code as
            // not found; any other failure leaves the panel unchanged.
            if (errorCode == Photon.Realtime.ErrorCode.GameDoesNotExist || message == "Game does not exist")
            {
                _notFoundSessionID = SessionIDInputfield.text;
                InvalidSessionIDImage.gameObject.SetActive(true);
                InvalidSessionIDMessage.gameObject.SetActive(true);
                GoButton.interactable = false;
                // The invalid marks set here stay until the code is edited or the panel reopens.
                MyMainMenu.Bar.SwitchAllowed = true;
            }
        }

        private void OfflineButtonClick()
        {
            CoopUIManager.Instance.GoOffline();
            MyMainMenu.Screen.ClosePages();
        }

        private void CoopButtonClick()
        {
            // The user may join online and the field shows the code of the room already in. In
            // join mode nothing happens; in host mode a new code is generated instead of starting.
            // Otherwise the session starts with the code that IsSessionIDValid stored.
            if (UserPermissions.IsOnlineJoiner && NetworkManager.Instance.RoomCode == SessionIDInputfield.text)
            {
                if (CoopUIManager.IsJoiner) return;
                SessionIDInputfield.text = NetworkManager.Instance.GenerateRoomCode();
                return;
            }

            CoopUIManager.Instance.GoInSession();
        }

        private void SessionIDClick()
        {
            SessionIDInputfield.text = NetworkManager.Instance.GenerateRoomCode();
            // Validating at once updates the marks and CoopUIManager.SessionID before the next
            // Update.
            IsSessionIDValid();
        }

        private TMP_InputField.OnValidateInput SessionIDImputValue()
        {
            return _inputValidator.Validate;
        }

        void Update()
        {
            // Running every frame lets the marks and the Go button follow typing, connection
            // changes and menu suppression without extra event handlers.
            _usernameValid = IsUsernameValid();
            InvalidUsername.SetActive(!_usernameValid);

            _serverValid = UpdateConnectionStatus();
            _sessinIDValid = IsSessionIDValid();

            // Example: name "Ann", a connected server, code "ABCDE", Photon ready and no menu
            // suppression enable Go; failing any one of these disables it.
            GoButton.interactable = _usernameValid && _serverValid && _sessinIDValid && PhotonNetwork.IsConnectedAndReady && !UserMenuSuppress.IsMenuSuppress;

        }

        protected override void PanelEnable(bool isEnable)
        {
            base.PanelEnable(isEnable);

            // Disabling runs only the base behavior; every reset below applies on enable.
            if (!isEnable)
            {
                return;
            }
            // The not-found code and its marks are cleared so a reopened panel starts without
            // error marks; Go stays off until the next Update passes all checks.
            _sessinIDValid = false;
            _notFoundSessionID = null;
            InvalidSessionIDMessage.gameObject.SetActive(false);
            InvalidSessionIDImage.gameObject.SetActive(false);

            UsernameInputfieled.text = PlayerPrefsManager.Instance.GetUserName();
            InvalidUsername.SetActive(!IsUsernameValid());

            GoButton.interactable = false;

            //Load JoinIDs
            if (CoopUIManager.IsJoiner)
            {
                // In join mode the dropdown is rebuilt from the saved join codes, skipping empty
                // entries, so {"ABCDE", "", "FGHIJ"} gives two options. The field still takes the
                // first stored entry even when it is empty.
                SessionIDDropdown.options.Clear();

                string[] joinSessionIDs = PlayerPrefsManager.Instance.GetJoinSessionIDs();

                for (int i = 0; i < joinSessionIDs.Length; i++)
                {
                    string joinSessionID = joinSessionIDs[i];

                    if (joinSessionID == "") continue;

                    SessionIDDropdown.options.Add(new TMP_Dropdown.OptionData(joinSessionID));
                }

                SessionIDInputfield.text = joinSessionIDs[0];
            }

        }

        private void ToggleToJoin()
        {
            // Each only calls SwitchButton when the current mode differs from the one asked for,
            // since SwitchButton sets IsJoiner to the opposite of its argument.
            if (!CoopUIManager.IsJoiner) SwitchButton(CoopUIManager.IsJoiner);
        }
        private void ToggleToHost()
        {
            if (CoopUIManager.IsJoiner) SwitchButton(CoopUIManager.IsJoiner);
        }

        private void OnEnable()
        {
            // Switched away and back, so the screen shows the chosen mode again and the mode and
            // the button sprites stay as they were.
            SwitchButton(CoopUIManager.IsJoiner);
            SwitchButton(CoopUIManager.IsJoiner);
        }


        /// <summary>
        /// Takes the mode being left. With true the panel moves to the host layout and with false
        /// to the join layout, and IsJoiner ends as the opposite of the argument.
        /// </summary>
        private void SwitchButton(bool isJoiner)
        {

            if (isJoiner)
            {
                InputDropDown.sizeDelta = new Vector2(800f, 70f);
            }
            else
            {
                InputDropDown.sizeDelta = new Vector2(1000f, 70f);
            }

            // The two sprites are swapped on every call, in step with the mode flip at the end.
            Sprite sprite = Host.image.sprite;
            Host.image.sprite = Join.image.sprite;
            Join.image.sprite = sprite;

            if (isJoiner)
            {
                // The host layout shows the saved host code in a read-only field next to the
                // generate button. The join layout shows the first saved join code, editable, next
                // to the dropdown of saved codes.
                SessionIDInputfield.text = PlayerPrefsManager.Instance.GetHostSessionID();
                Join.image.color = Join.colors.normalColor;
                Host.image.color = Host.colors.pressedColor;
            }
            else
            {
                SessionIDInputfield.text = PlayerPrefsManager.Instance.GetJoinSessionIDs()[0];
                Join.image.color = Join.colors.pressedColor;
                Host.image.color = Host.colors.normalColor;

            }

            SessionIDInputfield.interactable = !isJoiner;
            SessionIDDropdown.gameObject.SetActive(!isJoiner);
            SessionIDButton.gameObject.SetActive(isJoiner);

            CoopUIManager.IsJoiner = !isJoiner;

            SetActiveOfflineButton(isJoiner);
        }

        private void SetActiveOfflineButton(bool isJoiner)
        {
            if (UserPermissions.IsOffline)
            {
                OfflineButton.interactable = false;
            }
            if (isJoiner)
            {
                // The offline button follows the permission that matches the mode being left:
                // online host when leaving join mode, online joiner when leaving host mode.
                OfflineButton.interactable = UserPermissions.IsOnlineHost;
            }
            else
            {
                OfflineButton.interactable = UserPermissions.IsOnlineJoiner;
            }


        }

        private bool IsUsernameValid()
        {
            // Any non-empty name passes, including one made only of spaces.
            return UsernameInputfieled.text.Length > 0;
        }

        private bool UpdateConnectionStatus()
        {
            // While switching to the game server the check fails without touching the indicators,
            // which keep their last state.
            if (NetworkManager.Instance.IsSwitchingToGameServer)
            {
                return false;
            }

            bool valid = CoopManager.Instance.IsNetworkConnected();

            // When connected, the dropdown's own tint is restored and the connected mark shows;
            // when disconnected, the error tint and the disconnected mark show.
            ServerDropdown.image.color = valid ? _serverDropdownDefaultColor : ServerDropdownErrorColor;

            ServerDisconnected.SetActive(!valid);
            ServerConnected.SetActive(valid);

            return valid;
        }

        private bool IsSessionIDValid()
        {
            // A valid code has exactly 5 characters, contains no digit, and is neither the current
            // room's code nor a code just not found and not edited since. For example "ABCDE"
            // passes, while "ABC1E" and "ABCD" fail.
            if (SessionIDInputfield.text.Length != 5)
            {
                return UpdateValidationSessionID(false);
            }

            // Rejecting the current room's code keeps Go off for the room the user is already in.
            if (NetworkManager.Instance.RoomCode == SessionIDInputfield.text)
            {
                return UpdateValidationSessionID(false);
            }

            if (_notFoundSessionID == SessionIDInputfield.text)
            {
                return UpdateValidationSessionID(false);
            }

            string inputText = SessionIDInputfield.text;

            for (int i = 0; i < inputText.Length; i++)
            {
                // char.IsNumber counts any Unicode numeric character, not only 0 to 9.
                if (char.IsNumber(inputText[i]))
                {
                    return UpdateValidationSessionID(false);
                }
            }
            // Only a code that passes every check is published; a failing code leaves the last
            // valid one in CoopUIManager.SessionID.
            CoopUIManager.SessionID = SessionIDInputfield.text;
            return UpdateValidationSessionID(true);
        }

        /// <summary>
        /// Shows the error marks when invalid, hides them when valid, and returns the flag so each
        /// check can return through it. Any failing check, even a wrong length or an empty field,
        /// shows the not-found message.
        /// </summary>
        private bool UpdateValidationSessionID(bool valid)
        {
            InvalidSessionIDImage.gameObject.SetActive(!valid);
            InvalidSessionIDMessage.gameObject.SetActive(!valid);
            return valid;
        }

        private void SetSelectionInInputfield(int selection)
        {
            // Setting the text raises onValueChanged, which also clears the not-found code.
            SessionIDInputfield.text = SessionIDDropdown.options[selection].text;
        }

        public override void UpdateLocalization()
        {
            // Captions go to the first TMP_Text under each button or status object; placeholder
            // texts come from each input field's placeholder object.
            Headline.text = LocalizationManager.Instance.Messages.H_COOP.Msg;
            SessionTypeSelection.text = LocalizationManager.Instance.Messages.COOP_SWITCH_BETWEEN.Msg;
            Host.GetComponentInChildren<TMP_Text>().text = LocalizationManager.Instance.Messages.B_HOST.Msg;
            Join.GetComponentInChildren<TMP_Text>().text = LocalizationManager.Instance.Messages.B_JOIN.Msg;

            UsernameLabel.text = LocalizationManager.Instance.Messages.COOP_NAME.Msg;
            UsernameInputfieled.placeholder.GetComponent<TMP_Text>().text = LocalizationManager.Instance.Messages.I_NO_NAME_SET.Msg;

            SessionIDLabel.text = LocalizationManager.Instance.Messages.COOP_ID.Msg;
            SessionIDInputfield.placeholder.GetComponent<TMP_Text>().text = LocalizationManager.Instance.Messages.I_NO_ID_SET.Msg;
            InvalidSessionIDMessage.text = LocalizationManager.Instance.Messages.COOP_ID_NOTFOUND.Msg;

            ServerLabel.text = LocalizationManager.Instance.Messages.COOP_SERVER.Msg;
            ServerConnected.GetComponentInChildren<TMP_Text>().text = LocalizationManager.Instance.Messages.COOP_SERVER_CONNECTED.Msg;
            ServerDisconnected.GetComponentInChildren<TMP_Text>().text = LocalizationManager.Instance.Messages.COOP_SERVER_DISCONNECTED.Msg;

            GoButton.GetComponentInChildren<TMP_Text>().text = LocalizationManager.Instance.Messages.B_START.Msg;
            OfflineButton.GetComponentInChildren<TMP_Text>().text = LocalizationManager.Instance.Messages.COOPOffline.Msg;

        }


    }

}
