using System;
using UnityEngine;
using Newtonsoft.Json;
using CAD2VR.UnityExport.ObjectScripts;

namespace MellaRix.Moduls.MTM
{
    /// <summary>
    /// Serializable record for one posture sample: the measured angle is stored only as a range
    /// code string, with the time it started.
    /// </summary>
    [Serializable]
    public class MTMC56
    {
        /// <summary>
        ///     Posture (-90to-1, 0to20, 21to90, 91to269).
        ///     <br />
        ///     - -90to-1:
        ///     <br />
        ///     - 0to20:
        ///     <br />
        ///     - 21to90:
        ///     <br />
        ///     - 91to269:
        /// </summary>
        public string posture;

        /// <summary>
        /// Start time of the sample, taken as passed by the caller.
        /// </summary>
        public float timestampStart;

        /// <summary>
        /// With this attribute a null value would be omitted, but an int is never null, so
        /// referenceId is always written and defaults to 0.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC56(C56Posture postureValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        public MTMC56(float postureValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Maps each enum member to its export code. Any other value, such as an undefined cast,
        /// gives an empty string.
        /// </summary>
        public void SetPosture(C56Posture value)
        {
            switch (value)
            {
                case C56Posture.MinusNinetyToMinusOne:
                    posture = "-90to-1";
                    break;

                case C56Posture.ZeroToTwenty:
                    posture = "0to20";
                    break;

                case C56Posture.TwentyOneToNinety:
                    posture = "21to90";
                    break;

                case C56Posture.NinetyOneToTwoSixtyNine:
                    posture = "91to269";
                    break;
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Ranges are checked in order; each one starts just above the upper bound of the one
        /// before, so fractional values between them, such as -0.5, 20.5 and 90.5, fall into the
        /// higher range. Values below -90 or above 269 give "".
        /// </summary>
        public void SetPosture(float value)
        {
            if (value >= -90f && value <= -1f)
            {
                SetPosture(C56Posture.MinusNinetyToMinusOne);
            }
            else if (value > -1f && value <= 20f)
            {
                SetPosture(C56Posture.ZeroToTwenty);
            }
            else if (value > 20f && value <= 90f)
            {
                SetPosture(C56Posture.TwentyOneToNinety);
            }
            else if (value > 90f && value <= 269f)
            {
                SetPosture(C56Posture.NinetyOneToTwoSixtyNine);
            }
            else
            {
                posture = "";
            }
        }
    }
}
