/*
 * Maps an angle, or a ready-made C57Posture choice, onto one of four fixed range labels stored as
 * text in posture, alongside a start timestamp, for JSON output through Newtonsoft.Json. Both
 * constructors go through an overload of SetPosture before storing the timestamp. The float
 * overload picks a C57Posture by range and hands it to the enum overload, which writes the label,
 * so all label text lives in one switch. Anything that matches no range leaves posture as the
 * empty string.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    [Serializable]
    public class MTMC57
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
        /// Stored exactly as passed to a constructor; nothing here checks or converts it.
        /// </summary>
        public float timestampStart;

        /// <summary>
        /// No constructor sets referenceId, so it stays 0 unless a caller assigns it.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC57(C57Posture postureValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        public MTMC57(float postureValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        public void SetPosture(C57Posture value)
        {
            switch (value)
            {
                case C57Posture.MinusNinetyToMinusFortySix:
                    posture = "-90to-46";
                    break;

                case C57Posture.MinusFortyFiveToFortyFive:
                    posture = "-45to45";
                    break;

                case C57Posture.FortySixToNinety:
                    posture = "46to90";
                    break;

                case C57Posture.NinetyOneToTwoSixtyNine:
                    posture = "91to269";
                    break;
                // An enum value outside the four named members, for example one cast from an
                // arbitrary int, lands here.
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Ranges are checked in order; each one starts just above the upper bound of the one
        /// before, so -45.5, 45.5 and 90.5 fall into the higher range. Values outside -90 to 269
        /// give "".
        /// </summary>
        public void SetPosture(float value)
        {
            // Whole-number bounds: -46 gives "-90to-46" and -45.9 gives "-45to45". NaN fails every
            // comparison and reaches the final else.
            if (value >= -90f && value <= -46f)
            {
                SetPosture(C57Posture.MinusNinetyToMinusFortySix);
            }
            else if (value > -46f && value <= 45f)
            {
                SetPosture(C57Posture.MinusFortyFiveToFortyFive);
            }
            else if (value > 45f && value <= 90f)
            {
                SetPosture(C57Posture.FortySixToNinety);
            }
            else if (value > 90f && value <= 269f)
            {
                SetPosture(C57Posture.NinetyOneToTwoSixtyNine);
            }
            else
            {
                posture = "";
            }
        }
    }
}
