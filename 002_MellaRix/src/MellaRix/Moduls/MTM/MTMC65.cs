/*
 * Converts an angle or a C65Posture choice into one of four range labels, stored with the hand
 * side and a start timestamp for JSON serialisation. The ranges and labels are the same as in
 * MTMC57, but each record here also carries a side. Constructors route posture through SetPosture
 * and side through SetSide, then copy the timestamp. SetPosture(float) only selects the enum
 * member by comparing against fixed bounds. SetPosture(C65Posture) holds the switch that writes
 * the text, and any value it does not name leaves posture empty.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    [Serializable]
    public class MTMC65
    {
        /// <summary>
        ///     Posture (-90to-46, -45to45, 46to90, 91to269).
        ///     <br />
        ///     - -90to-46:
        ///     <br />
        ///     - -45to45:
        ///     <br />
        ///     - 46to90:
        ///     <br />
        ///     - 91to269:
        /// </summary>
        public string posture;

        /// <summary>
        ///     Side (left, right).
        /// </summary>
        public string side;

        /// <summary>
        /// Copied from the constructor argument unchanged.
        /// </summary>
        public float timestampStart;

        /// <summary>
        /// Stays 0 after construction; neither constructor sets it.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC65(C65Posture postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        public MTMC65(float postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// The text is the Side member name, such as "left".
        /// </summary>
        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        public void SetPosture(C65Posture value)
        {
            switch (value)
            {
                case C65Posture.MinusNinetyToMinusFortySix:
                    posture = "-90to-46";
                    break;

                case C65Posture.MinusFortyFiveToFortyFive:
                    posture = "-45to45";
                    break;

                case C65Posture.FortySixToNinety:
                    posture = "46to90";
                    break;

                case C65Posture.NinetyOneToTwoSixtyNine:
                    posture = "91to269";
                    break;
                // Undefined enum values, for example one cast from an int, fall through to here.
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Ranges checked in order, each starting just above the one before: -45.5, 45.5 and 90.5
        /// fall into the higher range. Values outside -90 to 269 give "".
        /// </summary>
        public void SetPosture(float value)
        {
            // -90 and -46 give "-90to-46"; 45 gives "-45to45"; 269 gives "91to269"; -91, 270 and
            // NaN give "".
            if (value >= -90f && value <= -46f)
            {
                SetPosture(C65Posture.MinusNinetyToMinusFortySix);
            }
            else if (value > -46f && value <= 45f)
            {
                SetPosture(C65Posture.MinusFortyFiveToFortyFive);
            }
            else if (value > 45f && value <= 90f)
            {
                SetPosture(C65Posture.FortySixToNinety);
            }
            else if (value > 90f && value <= 269f)
            {
                SetPosture(C65Posture.NinetyOneToTwoSixtyNine);
            }
            else
            {
                posture = "";
            }
        }
    }
}
