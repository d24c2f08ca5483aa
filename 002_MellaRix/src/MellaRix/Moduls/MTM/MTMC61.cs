/*
 * Classifies an angle into one of three range labels and records it with the hand side and a start
 * time, ready for JSON output. Constructors set posture first, then side, then the timestamp; no
 * setter reads another field, so the order has no effect on the result. The float overload of
 * SetPosture only chooses a C61Posture and passes it to the enum overload, which writes the text.
 * Angles outside 0 to 359, and enum values without a case, leave posture as "".
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    [Serializable]
    public class MTMC61
    {
        /// <summary>
        ///     Posture (0to20, 21to60, 61to359).
        ///     <br />
        ///     - 0to20:
        ///     <br />
        ///     - 21to60:
        ///     <br />
        ///     - 61to359:
        /// </summary>
        public string posture;

        /// <summary>
        ///     Side (left, right).
        /// </summary>
        public string side;

        /// <summary>
        /// Taken unchanged from the constructor.
        /// </summary>
        public float timestampStart;

        /// <summary>
        /// Neither constructor sets it; it stays 0 unless assigned later.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC61(C61Posture postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        public MTMC61(float postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Stores the enum member's name as text, for example Side.left becomes "left".
        /// </summary>
        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        public void SetPosture(C61Posture value)
        {
            switch (value)
            {
                case C61Posture.ZeroToTwenty:
                    posture = "0to20";
                    break;

                case C61Posture.TwentyOneToSixty:
                    posture = "21to60";
                    break;

                case C61Posture.SixtyOneToThreeFiftyNine:
                    posture = "61to359";
                    break;
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Ranges checked in order, each starting just above the one before: 20.5 and 60.5 fall
        /// into the higher range. Negative values and values above 359 give "".
        /// </summary>
        public void SetPosture(float value)
        {
            // 0 and 20 both give "0to20"; -0.1, 359.5 and NaN all give "".
            if (value >= 0f && value <= 20f)
            {
                SetPosture(C61Posture.ZeroToTwenty);
            }
            else if (value > 20f && value <= 60f)
            {
                SetPosture(C61Posture.TwentyOneToSixty);
            }
            else if (value > 60f && value <= 359f)
            {
                SetPosture(C61Posture.SixtyOneToThreeFiftyNine);
            }
            else
            {
                posture = "";
            }
        }
    }
}
