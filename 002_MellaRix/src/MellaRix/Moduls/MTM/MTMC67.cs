/*
 * Maps an angle or a C67Posture member onto one of four range labels and keeps it with the hand
 * side and a start timestamp for serialisation. Each constructor sets posture, then side, then
 * timestamp. SetPosture(float) tests the angle against fixed bounds in order and passes the
 * matching C67Posture to SetPosture(C67Posture), whose switch holds all the label text. Side is
 * stored as the enum member's name. An angle that matches no range, including NaN, sets posture to
 * "".
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    [Serializable]
    public class MTMC67
    {
        /// <summary>
        ///     Posture (-90to-16, -15to20, 21to90, 91to269).
        ///     <br />
        ///     - -90to-16:
        ///     <br />
        ///     - -15to20:
        ///     <br />
        ///     - 21to90:
        ///     <br />
        ///     - 91to269:
        /// </summary>
        public string posture;

        /// <summary>
        ///     Side (left, right).
        /// </summary>
        public string side;

        /// <summary>
        /// Kept exactly as given.
        /// </summary>
        public float timestampStart;

        /// <summary>
        /// No constructor sets it, so it stays 0 unless assigned.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC67(C67Posture postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        public MTMC67(float postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Enum.ToString stores the member name, for example "right".
        /// </summary>
        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        public void SetPosture(C67Posture value)
        {
            switch (value)
            {
                case C67Posture.MinusNinetyToMinusSixteen:
                    posture = "-90to-16";
                    break;

                case C67Posture.MinusFifteenToTwenty:
                    posture = "-15to20";
                    break;

                case C67Posture.TwentyOneToNinety:
                    posture = "21to90";
                    break;

                case C67Posture.NinetyOneToTwoSixtyNine:
                    posture = "91to269";
                    break;
                // Reached by a C67Posture value that is none of the four named members.
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Ranges checked in order, each starting just above the one before: -15.5, 20.5 and 90.5
        /// fall into the higher range. Values outside -90 to 269 give "".
        /// </summary>
        public void SetPosture(float value)
        {
            // -16 gives "-90to-16"; -15.9 and 20 give "-15to20"; 20.1 and 90 give "21to90".
            if (value >= -90f && value <= -16f)
            {
                SetPosture(C67Posture.MinusNinetyToMinusSixteen);
            }
            else if (value > -16f && value <= 20f)
            {
                SetPosture(C67Posture.MinusFifteenToTwenty);
            }
            else if (value > 20f && value <= 90f)
            {
                SetPosture(C67Posture.TwentyOneToNinety);
            }
            else if (value > 90f && value <= 269f)
            {
                SetPosture(C67Posture.NinetyOneToTwoSixtyNine);
            }
            else
            {
                posture = "";
            }
        }
    }
}
