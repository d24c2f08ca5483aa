/*
 * Base for dialog pages that show a headline and a message and end by running a confirm or decline
 * action. PreparePage fills the texts and actions and, on first use, runs Initialize; subclasses
 * extend Initialize to wire their buttons, and the base subscribes SyncPageClose to the main
 * menu's OnSyncMessages. A button press marks the page handled, raises OnSyncMessages so other
 * open subscribed pages close, closes the screen page and runs the action. Closing by timeout,
 * deactivation or disabling runs the action chosen by the closing type.
 */
using System;
using TMPro;
using UnityEngine;

namespace MellaRix.UI
{
    public class MessagingPage : ScreenPage
    {
        [Header("Page Elements")]
        [Tooltip("The component displaying the title of this dialog box.")]
        public TMP_Text Headline;
        [Tooltip("The component displaying the main text of this dialog box.")]
        public TMP_Text Message;

        /// <summary>
        /// Realtime timestamp taken in PreparePage; Update compares it with _showTime, which is 10
        /// seconds.
        /// </summary>
        protected float _openTime;
        protected bool _closeAfterTime;

        private ClosingFunctionType _closingType;

        protected Action _confirmFunctionality;
        protected Action _declineFunctionality;

        protected Action _closingEvent;

        /// <summary>
        /// Set once a button or a sync close has handled the page, so OnDisable does not run the
        /// closing action as well. OnDisable clears it for the next opening.
        /// </summary>
        private bool _functionTriggered;
        private bool _pageInitialized = false;
        protected float _showTime = 10f;

        public void PreparePage(string title, string message, bool closeAfterTime, Action confirmFunctionality,
            Action declineFunctionality, ClosingFunctionType closingType, Localization.Message nameB1, Localization.Message nameB2)
        {
            Headline.text = title;
            Message.text = message;
            
            _openTime = Time.realtimeSinceStartup;
            _closeAfterTime = closeAfterTime;

            _closingType = closingType;

            _confirmFunctionality = confirmFunctionality;
            _declineFunctionality = declineFunctionality;

            // Buttons are shown only when there is a confirm action; a decline action alone leaves
            // them hidden.
            var buttons = _confirmFunctionality != null;

            // Called also without names, so a page reused without them drops an earlier custom
            // caption.
            CustomButtonsName(nameB1, nameB2);
            EnableButtons(buttons);
            
			// The message is raised by 150 while buttons are shown and sits at the origin
			// otherwise.
			Message.transform.GetComponent<RectTransform>().anchoredPosition = buttons ? new Vector2(0,150) : new Vector2(0, 0) ;
            UpdataUIElement();

            if (!_pageInitialized)
            {
                Initialize();
            } 
        }

		protected virtual void CustomButtonsName(Localization.Message b1, Localization.Message b2)
        {

        }

        public override void UpdataUIElement()
        {
            if (!gameObject.activeSelf)
            {    
                return;
            }
            if (Message == null)
            {
                return;
            }
            // With the left menu visible, the message's parent is shifted 290 to the right and
            // narrowed from 1920 to 1340. Otherwise it is placed at 0 with a width of 1920.
            // Nothing happens while the page is inactive.
            var anchorRect = Message.transform.parent.GetComponent<RectTransform>();
            if (MyMainMenu.Left.isActiveAndEnabled)
            {
                anchorRect.anchoredPosition = new Vector2(290, anchorRect.anchoredPosition.y);
                anchorRect.sizeDelta = new Vector2(1340, anchorRect.sizeDelta.y);
            }
            else
            {
                anchorRect.anchoredPosition = new Vector2(0, anchorRect.anchoredPosition.y);
                anchorRect.sizeDelta = new Vector2(1920, anchorRect.sizeDelta.y);
            }
        }

        /// <summary>
        /// Shorter setup that changes only the headline, the actions and the closing type, and
        /// turns auto-close off. The message text, button captions, layout and open time stay as
        /// before.
        /// </summary>
        public void PreparePage(string title,  Action confirmFunctionality, Action declineFunctionality,
            ClosingFunctionType closingType)
        {
            Headline.text = title;
            _closeAfterTime = false;
            _closingType = closingType;
            _confirmFunctionality = confirmFunctionality;
            _declineFunctionality = declineFunctionality;

            if (_confirmFunctionality != null)
            {
                EnableButtons(true);
            }
            else
            {
                EnableButtons(false);
            }

            if (!_pageInitialized)
            {
                Initialize();
            }


        }

        private void Update()
        {
            // Example: a page opened at 100 seconds realtime with _showTime 10 fires its closing
            // action on the first frame after 110 seconds.
            if (_closeAfterTime && _openTime + _showTime < Time.realtimeSinceStartup)
            {
                AutomatedFunctionalityCall();
            }
        }

        protected virtual void Initialize()
        {
            MainMenuManager.Instance.OnSyncMessages += SyncPageClose;

            _pageInitialized = true;
        }
        protected virtual void EnableButtons(bool value)
        {

            
        }

        protected void ConfirmFunction()
        {
            _functionTriggered = true;

            // This page's own SyncPageClose returns at once, because the flag is already set.
            MainMenuManager.Instance.OnSyncMessages();
            MyMainMenu.OnScreenPageChanged(MainMenuType.Screen, ScreenPages.None, false);

            if (_confirmFunctionality != null)
            {
                _confirmFunctionality();
            }
        }

		public override void DeactivePage()
		{
			base.DeactivePage();
			AutomatedFunctionalityCall();
		}

		protected void DeclineFunction()
        {
            _functionTriggered = true;

            MainMenuManager.Instance.OnSyncMessages();
            MyMainMenu.OnScreenPageChanged(MainMenuType.Screen, ScreenPages.None, false);
            if (_declineFunctionality != null)
            {
                _declineFunctionality();
            }

        }

        /// <summary>
        /// Closing types other than Confirm and Decline run nothing.
        /// </summary>
        private void AutomatedFunctionalityCall()
        {
            switch (_closingType)
            {
                case ClosingFunctionType.Confirm:
                    ConfirmFunction();
                    break;
                case ClosingFunctionType.Decline:
                    DeclineFunction();
                    break;
            }
        }

        private void OnDisable()
        {
            if (!_functionTriggered)
            {
                AutomatedFunctionalityCall();
            }
            else
            {
                _functionTriggered = false;
            }
        }

        protected void SyncPageClose()
        {
            // Ignores the event on inactive pages and on the page whose button raised it.
            if (!isActiveAndEnabled || _functionTriggered)
            {
                
                return;
            }
            _functionTriggered = true;
            // Closes through the bar's active button when there is one; otherwise it clears the
            // screen page directly.
            MyMainMenu.Bar.SwitchAllowed = true;
            if (MyMainMenu.Bar.ActiveButton != null)
            {
                MyMainMenu.Bar.DeactivateActiveButton();
            }
            else
            {
                Debug.Log("SyncPageClose = " + ToString());
                MyMainMenu.OnScreenPageChanged(MainMenuType.Screen,ScreenPages.None, false);
            }
        }
    }
}
