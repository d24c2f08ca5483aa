/*
 * Turns an angle, or a C58Posture member, into one of four range labels in posture, kept with a
 * start timestamp and a reference id for Newtonsoft.Json serialisation. Each constructor sets the
 * posture through SetPosture, then the timestamp. The float overload only classifies the angle and
 * delegates to the enum overload, so the label text lives in one switch. Out-of-range angles and
 * unnamed enum values both leave posture empty.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    [Serializable]
    public class MTMC58
    {
        /// <summary>
        ///     Posture (-90to-11, -10to10, 11to90, 91to269).
        ///     <br />
        ///     - -90to-11:
        ///     <br />
        ///     - -10to10:
        ///     <br />
        ///     - 11to90:
        ///     <br />
        ///     - 91to269:
        /// </summary>
        public string posture;

        /// <summary>
        /// Copied straight from the constructor argument, without checks.
        /// </summary>
        public float timestampStart;

        /// <summary>
        /// Left at 0 by both constructors; only an outside assignment changes it.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC58(C58Posture postureValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        public MTMC58(float postureValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        public void SetPosture(C58Posture value)
        {
            switch (value)
            {
                case C58Posture.MinusNinetyToMinusEleven:
                    posture = "-90to-11";
                    break;

                case C58Posture.MinusTenToTen:
                    posture = "-10to10";
                    break;

                case C58Posture.ElevenToNinety:
                    posture = "11to90";
                    break;

                case C58Posture.NinetyOneToTwoSixtyNine:
                    posture = "91to269";
                    break;
                // Reached by enum values that are not one of the four named members, such as a
                // value cast from an int.
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Ranges are checked in order; each one starts just above the upper bound of the one
        /// before, so -10.5, 10.5 and 90.5 fall into the higher range. Values outside -90 to 269
        /// give "".
        /// </summary>
        public void SetPosture(float value)
        {
            // Upper bounds are inclusive: -11 gives "-90to-11", -10.9 and 10 give "-10to10", and
            // 10.1 gives "11to90". NaN fails all tests and yields "".
            if (value >= -90f && value <= -11f)
            {
                SetPosture(C58Posture.MinusNinetyToMinusEleven);
            }
            else if (value > -11f && value <= 10f)
            {
                SetPosture(C58Posture.MinusTenToTen);
            }
            else if (value > 10f && value <= 90f)
            {
                SetPosture(C58Posture.ElevenToNinety);
            }
            else if (value > 90f && value <= 269f)
            {
                SetPosture(C58Posture.NinetyOneToTwoSixtyNine);
            }
            else
            {
                posture = "";
            }
        }
    }
}
