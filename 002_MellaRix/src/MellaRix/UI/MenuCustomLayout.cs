/*
 * Places hand menu buttons into rows on local z and columns on local x, once, when Initialize
 * hands over the menu's buttons. Buttons are taken in the dictionary's enumeration order, which
 * must list each row from its Left button to its Right one. SetStartPoint sets the start from the
 * number of rows; each Left button opens a row below the previous one, and Middle and Right
 * buttons copy the z of the button before them. Wrong size-and-position pairings or a wrong row
 * order are only logged, and layout still proceeds.
 */
using System.Collections.Generic;
using UnityEngine;
using MellaRix.UI.HandMenu;
using MellaRix;

namespace MellaRix.UI
{
    public class MenuCustomLayout : MonoBehaviour
    {
        /// <summary>
        /// Gap subtracted on z between one row and the next.
        /// </summary>
        public float Interval = 0.002f;
        /// <summary>
        /// x offsets per column: Right round, Middle, Right small elliptical and Left.
        /// </summary>
        public float RightRoundOffset = 0.09f;
        public float MiddleRoundOffset = 0.045f;
        public float RightEllipticalOffset = 0.059f;
        public float LeftOffset = 0f;

        private Dictionary<HandMenuButtonTypes, HandMenuButtonBase> _buttonsBase;

        public void Initialize(Dictionary<HandMenuButtonTypes, HandMenuButtonBase> buttonsBase)
        {
            _buttonsBase = buttonsBase;
            InitializeButtonLayout();
        }

        private void InitializeButtonLayout()
        {
            var z = SetStartPoint();
            HandMenuButtonBase previousButton = null;

            foreach (KeyValuePair<HandMenuButtonTypes, HandMenuButtonBase> button in _buttonsBase)
            {

                if (!IsButtonCorrect(button.Value))
                {
                    CCLogger.LogError("Button " + button.Key + " is not positioned correctly.");
                }
                if (!IsPreviousButtonCorrect(previousButton, button.Value))
                {
                    CCLogger.LogError("The row button sequence is wrong ( button - " + button.Value.MenuButtonType + "/ menu - " + button.Value.MenuType +
                       " / script - HandMenuModulContainer()  ), it should start from the left and end with the right.");
                }

                // A Left button gets its z here before SetColumnPosition, which keeps that z and
                // lets the following Middle and Right buttons copy it.
                if (button.Value.ButtonPositionType == ButtonPositionType.Left)
                {
                    z = SetLinePosition(z, button.Value);
                }

                SetColumnPosition(button.Value, previousButton);
                previousButton = button.Value;

            }
        }

        /// <summary>
        /// A Left button may open a row anywhere. Middle and Right need a button before them that
        /// has a position and is not LargeElliptical, and a None position fails.
        /// </summary>
        private bool IsPreviousButtonCorrect(HandMenuButtonBase previousButton, HandMenuButtonBase button)
        {
            switch (button.ButtonPositionType)
            {

                case ButtonPositionType.Left:
                    return true;
                case ButtonPositionType.Middle:

                    if (previousButton == null) return false;
                    if (previousButton.ButtonPositionType == ButtonPositionType.None) return false;
                    if (previousButton.ButtonPlaceSizeType == ButtonPlaceSizeType.LargeElliptical) return false;
                    return true;
                case ButtonPositionType.Right:

                    if (previousButton == null) return false;
                    if (previousButton.ButtonPositionType == ButtonPositionType.None) return false;
                    if (previousButton.ButtonPlaceSizeType == ButtonPlaceSizeType.LargeElliptical) return false;
                    return true;
                default:
                    return false;
            }
        }

        private void SetColumnPosition(HandMenuButtonBase button, HandMenuButtonBase previousButton)
        {
            // y is kept and x comes from the column's offset. z stays as is for Left and is copied
            // from the previous button for Middle and Right, so a row shares one z.
            float offset = 0;
            Vector3 localPosition = button.transform.localPosition;
            float lastPosition = localPosition.z;

            switch (button.ButtonPositionType)
            {

                case ButtonPositionType.Left:

                    offset = LeftOffset;

                    break;
                case ButtonPositionType.Middle:

                    offset = MiddleRoundOffset;
                    if (previousButton != null)
                    {
                        lastPosition = previousButton.transform.localPosition.z;
                    }
                    break;

                case ButtonPositionType.Right:

                    // Right uses the elliptical offset for SmallElliptical and the round offset
                    // for any other size.
                    if (button.ButtonPlaceSizeType == ButtonPlaceSizeType.SmallElliptical)
                    {
                        offset = RightEllipticalOffset;

                        if (previousButton != null)
                        {
                            lastPosition = previousButton.transform.localPosition.z;
                        }
                    }
                    else
                    {
                        offset = RightRoundOffset;

                        if (previousButton != null)
                        {
                            lastPosition = previousButton.transform.localPosition.z;
                        }
                    }

                    break;
            }

            button.transform.localPosition = new Vector3(offset, localPosition.y, lastPosition);
        }

        /// <summary>
        /// Puts a row-opening button at z minus its background panel's x scale times the panel's y
        /// size, and returns that z less Interval as the next row's start. With z 0.06, scale 0.1
        /// and size 0.15 the button lands at 0.045 and the next row starts at 0.043.
        /// </summary>
        private float SetLinePosition(float z, HandMenuButtonBase button)
        {
            var backgroundPanelZ = button.OffsetLayoutScript.BackgroundPanel.transform.localScale.x;
            var backgroundPanelOffseSize = button.OffsetLayoutScript.BackgroundPanel.size.y;

            Vector3 localPosition = button.transform.localPosition;
            button.transform.localPosition = new Vector3(localPosition.x, localPosition.y, z - (backgroundPanelZ * backgroundPanelOffseSize));


            return button.transform.localPosition.z - Interval;
        }

        /// <summary>
        /// Allowed pairs are LargeElliptical only at Left, SmallElliptical at Left or Right, and
        /// SmallRound at any position. None for size or position, or any other size, fails.
        /// </summary>
        private bool IsButtonCorrect(HandMenuButtonBase value)
        {
            if (value.ButtonPlaceSizeType == ButtonPlaceSizeType.None) return false;
            if (value.ButtonPositionType == ButtonPositionType.None) return false;

            switch (value.ButtonPlaceSizeType)
            {

                case ButtonPlaceSizeType.LargeElliptical:

                    if (value.ButtonPositionType == ButtonPositionType.Left) return true;
                    break;
                case ButtonPlaceSizeType.SmallElliptical:

                    if (value.ButtonPositionType != ButtonPositionType.Middle) return true;
                    break;

                case ButtonPlaceSizeType.SmallRound:

                    return true;
                default:
                    return false;
            }

            return false;
        }

        /// <summary>
        /// z starts at 0.02 per Left button, so three rows start at 0.06 and no rows start at 0.
        /// </summary>
        private float SetStartPoint()
        {
            int lineNum = 0;
            foreach (KeyValuePair<HandMenuButtonTypes, HandMenuButtonBase> button in _buttonsBase)
            {
                if (button.Value.ButtonPositionType == ButtonPositionType.Left)
                {
                    lineNum++;
                }
            }

            float z = lineNum * 0.02f;

            return z;
        }
    }

}
