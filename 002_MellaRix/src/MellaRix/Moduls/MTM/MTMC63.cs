/*
 * Holds a posture, hand side and start time for JSON output. Here posture is taken from the
 * C63Posture member name rather than from an angle. There is no float constructor, so callers must
 * already know the category.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    [Serializable]
    public class MTMC63
    {
        /// <summary>
        ///     Posture (fullyClosed, fullyOpened, other).
        ///     <br />
        ///     - fullyClosed:
        ///     <br />
        ///     - fullyOpened:
        ///     <br />
        ///     - other:
        /// </summary>
        public string posture;

        /// <summary>
        ///     Side (left, right).
        /// </summary>
        public string side;

        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC63(C63Posture postureValue, Side sideValue, float timestampStartValue)
        {
            SetPosture(postureValue);
            SetSide(sideValue);
            timestampStart = timestampStartValue;
        }

        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        /// <summary>
        /// The stored text is the enum member's name exactly as declared; an undefined value cast
        /// from an int yields its number as text.
        /// </summary>
        public void SetPosture(C63Posture value)
        {
            posture = value.ToString();
        }
    }
}
