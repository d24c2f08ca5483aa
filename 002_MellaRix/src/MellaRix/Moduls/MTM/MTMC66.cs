/*
 * Records a posture as one of four range labels spanning -120 to 239, together with the hand side
 * and a start timestamp, for Newtonsoft.Json output. A numeric angle passes through
 * SetPosture(float), which chooses a C66Posture by range, then through SetPosture(C66Posture),
 * which writes the label text. Both constructors set posture, side and timestamp in that order.
 * Angles outside the tested bounds, NaN, and enum values without a case all leave posture empty.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    [Serializable]
    public class MTMC66
    {
        /// <summary>
        ///     Posture (-120to-59, -60to60, 61to120, 121to239).
        ///     <br />
        ///     - -120to-59:
        ///     <br />
        ///     - -60to60:
        ///     <br />
        ///     - 61to120:
        ///     <br />
        ///     - 121to239:
        /// </summary>
        public string posture;

        /// <summary>
        ///     Side (left, right).
        /// </summary>
        public string side;

        /// <summary>
        /// Stored without any check.
        /// </summary>
        public float timestampStart;

        /// <summary>
        /// Neither constructor assigns it; it stays 0 unless set elsewhere.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC66(C66Posture postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        public MTMC66(float postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Holds the Side member name as text, for example "left".
        /// </summary>
        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        public void SetPosture(C66Posture value)
        {
            switch (value)
            {
                case C66Posture.MinusOneTwentyToMinusFiftyNine:
                    posture = "-120to-59";
                    break;

                case C66Posture.MinusSixtyToSixty:
                    posture = "-60to60";
                    break;

                case C66Posture.SixtyOneToOneTwenty:
                    posture = "61to120";
                    break;

                case C66Posture.OneTwentyOneToTwoThirtyNine:
                    posture = "121to239";
                    break;
                // Any C66Posture value other than the four named members ends up here.
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Checked in order, each range starting just above the one before. -60 and -59 satisfy
        /// the first test and give "-120to-59". 60.5 and 120.5 fall into the higher range; values
        /// outside -120 to 239 give "".
        /// </summary>
        public void SetPosture(float value)
        {
            // -120 gives "-120to-59"; -58.5 gives "-60to60"; 120 gives "61to120"; 239 gives
            // "121to239"; -121 and 239.1 give "".
            if (value >= -120f && value <= -59f)
            {
                SetPosture(C66Posture.MinusOneTwentyToMinusFiftyNine);
            }
            else if (value > -59f && value <= 60f)
            {
                SetPosture(C66Posture.MinusSixtyToSixty);
            }
            else if (value > 60f && value <= 120f)
            {
                SetPosture(C66Posture.SixtyOneToOneTwenty);
            }
            else if (value > 120f && value <= 239f)
            {
                SetPosture(C66Posture.OneTwentyOneToTwoThirtyNine);
            }
            else
            {
                posture = "";
            }
        }
    }
}
