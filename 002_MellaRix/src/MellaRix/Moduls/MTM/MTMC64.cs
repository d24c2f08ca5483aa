/*
 * Sorts an angle into one of three range labels, the lowest reaching down to -10, and stores it
 * with the hand side and a start timestamp for Newtonsoft.Json output. Constructors call
 * SetPosture, then SetSide, then assign the timestamp. The float overload of SetPosture decides
 * the C64Posture member by range and forwards it, and the enum overload's switch supplies the
 * label text. Angles below -10, above 349 or NaN, and unnamed enum values, all end with an empty
 * posture.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    [Serializable]
    public class MTMC64
    {
        /// <summary>
        ///     Posture (-10to75, 76to105, 106to349).
        ///     <br />
        ///     - -10to75:
        ///     <br />
        ///     - 76to105:
        ///     <br />
        ///     - 106to349:
        /// </summary>
        public string posture;

        /// <summary>
        ///     Side (left, right).
        /// </summary>
        public string side;

        /// <summary>
        /// Kept as passed, with no validation.
        /// </summary>
        public float timestampStart;

        /// <summary>
        /// Not set by either constructor, so it stays 0 unless assigned.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC64(C64Posture postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        public MTMC64(float postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Writes the Side member name as text, for example "right".
        /// </summary>
        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        public void SetPosture(C64Posture value)
        {
            switch (value)
            {
                case C64Posture.MinusTenToSeventyFive:
                    posture = "-10to75";
                    break;

                case C64Posture.SeventySixToOneHundredFive:
                    posture = "76to105";
                    break;

                case C64Posture.OneHundredSixToThreeFortyNine:
                    posture = "106to349";
                    break;
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Ranges checked in order, each starting just above the one before: 75.5 and 105.5 fall
        /// into the higher range. Values below -10 or above 349 give "".
        /// </summary>
        public void SetPosture(float value)
        {
            // -10 and 75 give "-10to75"; 105 gives "76to105" and 105.01 gives "106to349".
            if (value >= -10f && value <= 75f)
            {
                SetPosture(C64Posture.MinusTenToSeventyFive);
            }
            else if (value > 75f && value <= 105f)
            {
                SetPosture(C64Posture.SeventySixToOneHundredFive);
            }
            else if (value > 105f && value <= 349f)
            {
                SetPosture(C64Posture.OneHundredSixToThreeFortyNine);
            }
            else
            {
                posture = "";
            }
        }
    }
}
