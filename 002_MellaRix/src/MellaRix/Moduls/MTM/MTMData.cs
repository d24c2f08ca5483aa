/*
 * Holds serializable records of timed motion and posture observations, written to JSON through
 * Newtonsoft and marked [Serializable] for Unity. Every record has a start time and a reference
 * id, and all but the posture records also have an end time. Enum inputs are stored as strings:
 * side, grasp type, symmetry and supply keep the enum member name, while tolerance and posture
 * classes map to fixed range labels, and float overloads first sort a measured number into one of
 * those ranges. MTMC3, MTMC4 and MTMC5 group lists of the smaller records under short keys. MTMC27
 * and MTMC28 add GetNonNullVersion, which builds a trimmed copy for output.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace MellaRix.Moduls.MTM {
    /// <summary>
    /// One record with distance, grasp, tolerance, symmetry, force, object parts and tool section,
    /// plus the side, object id and time span that GetNonNullVersion treats as required; objectId
    /// starts at -1 so that an unset id can be told apart from id 0.
    /// </summary>
    [Serializable]
    public class MTMC27 {
        /// <summary>
        /// Number fields such as this one are value types and are never null, so the
        /// NullValueHandling setting can only omit the string and list fields of this class.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float distance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string graspType;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string tolerance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string symmetry;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float force;

        /// <summary>
        /// GetNonNullVersion hands this same list instance to its copy, so a change to the list
        /// afterwards shows in both records.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<int> objectPartIds;

        /// <summary>
        /// Holds the Side member name written by SetSide; without JsonProperty it is written to
        /// JSON even when null.
        /// </summary>
        public string side;
        /// <summary>
        /// GetNonNullVersion logs an error when this is still -1, which is the value both
        /// constructors leave unless a caller passes another id.
        /// </summary>
        public int objectId = -1;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        /// <summary>
        /// Both timestamps are set only by the public constructor; GetNonNullVersion counts a value
        /// of exactly 0 as missing.
        /// </summary>
        public float timestampEnd;
        public float timestampStart;

        /// <summary>
        /// GetNonNullVersion copies this only when it is 0 or more, so a negative id shows up as 0
        /// in the copy.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        /// <summary>
        /// Used by GetNonNullVersion to start from defaults: null strings and list, zero numbers
        /// and objectId -1.
        /// </summary>
        protected MTMC27() { }
        /// <summary>
        /// Takes exactly the four fields that GetNonNullVersion checks; every other field stays at
        /// its default until a setter or direct assignment fills it.
        /// </summary>
        public MTMC27(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue) {
            SetSide(sideValue);
            objectId = objectIdValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Enum.ToString gives the member name, or its digits when the value matches no defined
        /// member.
        /// </summary>
        public void SetGraspType(ArmGraspType type) {
            graspType = type.ToString();
        }

        public void SetSide(Side type) {
            side = type.ToString();
        }

        public void SetSymmetry(ArmSymmetry type) {
            symmetry = type.ToString();
        }

        /// <summary>
        /// Maps each named class to the same label the float overload produces; any other value,
        /// such as a number cast to the enum, gives an empty string, which GetNonNullVersion then
        /// leaves out of its copy.
        /// </summary>
        public void SetTolerance(ArmTolerance value) {
            switch (value) {
                case ArmTolerance.ZeroToPointFour:
                    tolerance = "0to0.4";
                    break;
                case ArmTolerance.PointFiveToOnePointFive:
                    tolerance = "0.5to1.5";
                    break;
                case ArmTolerance.OnePointSixToSix:
                    tolerance = "1.6to6";
                    break;
                case ArmTolerance.SixPointOneToTwelvePointFive:
                    tolerance = "6.1to12.5";
                    break;
                case ArmTolerance.AboveTwelvePointFive:
                    tolerance = "above12.5";
                    break;
                default:
                    tolerance = "";
                    break;
            }
        }

        /// <summary>
        /// Ranges include both ends and leave gaps: 0.45, 1.55 and 6.05 match no class, and neither
        /// does a negative number or NaN, since every comparison with NaN is false. 12.5 gives
        /// "6.1to12.5", while 12.51 gives "above12.5".
        /// </summary>
        public void SetTolerance(float value) {
            if (value >= 0 && value <= 0.4f) {
                tolerance = "0to0.4";
            }
            else if (value >= 0.5f && value <= 1.5f) {
                tolerance = "0.5to1.5";
            }
            else if (value >= 1.6f && value <= 6) {
                tolerance = "1.6to6";
            }
            else if (value >= 6.1f && value <= 12.5f) {
                tolerance = "6.1to12.5";
            }
            else if (value > 12.5f) {
                tolerance = "above12.5";
            }
            else {
                tolerance = "";
            }
        }

        /// <summary>
        /// Returns a new record with side, objectId and both timestamps always copied and each
        /// optional field copied only when it is set. An empty string or empty list therefore stays
        /// null in the copy, which lets the Ignore setting drop it from the JSON. Missing required
        /// values are logged but still copied, and the copy is returned either way.
        /// </summary>
        public MTMC27 GetNonNullVersion() {
            var modified = new MTMC27();
            // Debug.LogError only writes to the Unity log; the method carries on and copies the
            // value as it is.
            if (string.IsNullOrEmpty(side))
                Debug.LogError("IsNullOrEmpty side");
            if (objectId == -1)
                Debug.LogError("IsNullOrEmpty objectId");
            // A start that really lies at time 0 is also logged as missing here.
            if (timestampStart == 0)
                Debug.LogError("IsNullOrEmpty timestampStart");
            if (timestampEnd == 0)
                Debug.LogError("IsNullOrEmpty timestampEnd");
            modified.timestampStart = timestampStart;
            modified.objectId = objectId;
            modified.side = side;
            modified.timestampEnd = timestampEnd;

            // The copy already holds 0, so for the number fields the result equals the original
            // value either way; only the string and list checks change the output.
            if (distance != 0) modified.distance = distance;

            if (force != 0) modified.force = force;

            if (!string.IsNullOrEmpty(graspType)) modified.graspType = graspType;

            if (!string.IsNullOrEmpty(tolerance)) modified.tolerance = tolerance;

            if (!string.IsNullOrEmpty(symmetry)) modified.symmetry = symmetry;

            // A list with no entries is not copied, so the copy keeps null rather than an empty
            // list.
            if (objectPartIds != null && objectPartIds.Count > 0) modified.objectPartIds = objectPartIds;

            if (!string.IsNullOrEmpty(toolSection)) modified.toolSection = toolSection;

            // Example: referenceId -1 is not copied and the copy keeps 0; referenceId 0 or 7 is
            // copied unchanged.
            if (referenceId >= 0) modified.referenceId = referenceId;

            return modified;
        }
    }

    /// <summary>
    /// Same layout as MTMC27 plus supply and processTime; here objectId defaults to 0, so the -1
    /// check in GetNonNullVersion fires only when a caller passes -1.
    /// </summary>
    [Serializable]
    public class MTMC28 {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float distance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string graspType;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string supply;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string tolerance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string symmetry;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float force;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float processTime;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<int> objectPartIds;

        public string side;
        /// <summary>
        /// Defaults to 0, unlike MTMC27 where the default is -1.
        /// </summary>
        public int objectId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        /// <summary>
        /// Leaves every field at its default, objectId included at 0, for GetNonNullVersion to
        /// fill.
        /// </summary>
        protected MTMC28() {
        }

        public MTMC28(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue) {
            SetSide(sideValue);
            objectId = objectIdValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Stores the SupplyType member name, as the other enum setters do for their fields.
        /// </summary>
        public void SetSupply(SupplyType type) {
            supply = type.ToString();
        }

        public void SetGraspType(ArmGraspType type) {
            graspType = type.ToString();
        }

        public void SetSide(Side type) {
            side = type.ToString();
        }

        public void SetSymmetry(ArmSymmetry type) {
            symmetry = type.ToString();
        }

        /// <summary>
        /// Gives the same labels as MTMC27.SetTolerance; each label is written here again, so a
        /// change to one class needs the same edit in the other.
        /// </summary>
        public void SetTolerance(ArmTolerance value) {
            switch (value) {
                case ArmTolerance.ZeroToPointFour:
                    tolerance = "0to0.4";
                    break;
                case ArmTolerance.PointFiveToOnePointFive:
                    tolerance = "0.5to1.5";
                    break;
                case ArmTolerance.OnePointSixToSix:
                    tolerance = "1.6to6";
                    break;
                case ArmTolerance.SixPointOneToTwelvePointFive:
                    tolerance = "6.1to12.5";
                    break;
                case ArmTolerance.AboveTwelvePointFive:
                    tolerance = "above12.5";
                    break;
                default:
                    tolerance = "";
                    break;
            }
        }

        /// <summary>
        /// Same bounds and gaps as MTMC27: 0.45 or -1 gives an empty string, 12.5 gives "6.1to12.5"
        /// and 13 gives "above12.5".
        /// </summary>
        public void SetTolerance(float value) {
            if (value >= 0 && value <= 0.4f) {
                tolerance = "0to0.4";
            }
            else if (value >= 0.5f && value <= 1.5f) {
                tolerance = "0.5to1.5";
            }
            else if (value >= 1.6f && value <= 6) {
                tolerance = "1.6to6";
            }
            else if (value >= 6.1f && value <= 12.5f) {
                tolerance = "6.1to12.5";
            }
            else if (value > 12.5f) {
                tolerance = "above12.5";
            }
            else {
                tolerance = "";
            }
        }

        /// <summary>
        /// Works like MTMC27.GetNonNullVersion, with supply and processTime added to the fields
        /// that are copied only when set.
        /// </summary>
        public MTMC28 GetNonNullVersion() {
            var modified = new MTMC28();
            if (string.IsNullOrEmpty(side))
                Debug.LogError("IsNullOrEmpty side");
            // With the 0 default of this class, an object id that was never set passes this check
            // without a log entry.
            if (objectId == -1)
                Debug.LogError("IsNullOrEmpty objectId");
            if (timestampStart == 0)
                Debug.LogError("IsNullOrEmpty timestampStart");
            if (timestampEnd == 0)
                Debug.LogError("IsNullOrEmpty timestampEnd");
            modified.timestampStart = timestampStart;
            modified.objectId = objectId;
            modified.side = side;
            modified.timestampEnd = timestampEnd;

            if (distance != 0) modified.distance = distance;

            if (!string.IsNullOrEmpty(graspType)) modified.graspType = graspType;

            if (!string.IsNullOrEmpty(supply)) modified.supply = supply;

            if (!string.IsNullOrEmpty(tolerance)) modified.tolerance = tolerance;

            if (!string.IsNullOrEmpty(symmetry)) modified.symmetry = symmetry;

            if (force != 0) modified.force = force;

            // processTime follows the same rule as distance and force: 0 in the original leaves 0
            // in the copy.
            if (processTime != 0) modified.processTime = processTime;

            if (objectPartIds != null && objectPartIds.Count > 0) modified.objectPartIds = objectPartIds;

            if (!string.IsNullOrEmpty(toolSection)) modified.toolSection = toolSection;

            // A negative reference id is not copied and the copy keeps 0.
            if (referenceId >= 0) modified.referenceId = referenceId;

            return modified;
        }
    }

    #region C3 MTM

    /// <summary>
    /// Groups the five C3 record kinds under keys c31 to c35; a list left null is omitted from the
    /// JSON, while an empty list is written as [].
    /// </summary>
    [Serializable]
    public class MTMC3 {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC31> c31;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC32> c32;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC33> c33;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC34> c34;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC35> c35;
    }

    /// <summary>
    /// Record with an int distance, side, object id, tool section and time span; there is no
    /// parameterless constructor, so each instance is made through the four-argument one.
    /// </summary>
    [Serializable]
    public class MTMC31 {
        /// <summary>
        /// An int here, while the distance of MTMC27 and MTMC28 is a float.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int distance;

        public string side;
        public int objectId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        /// <summary>
        /// Sets the side through SetSide so that it is stored as the Side member name, then the id
        /// and both timestamps.
        /// </summary>
        public MTMC31(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue) {
            SetSide(sideValue);
            objectId = objectIdValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetSide(Side type) {
            side = type.ToString();
        }
    }

    /// <summary>
    /// Same fields and construction as MTMC31; only the key it is listed under in MTMC3 differs.
    /// </summary>
    [Serializable]
    public class MTMC32 {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int distance;

        public string side;
        public int objectId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC32(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue) {
            SetSide(sideValue);
            objectId = objectIdValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetSide(Side type) {
            side = type.ToString();
        }
    }

    /// <summary>
    /// Adds usageTypeId, processTime and force to the MTMC31 layout.
    /// </summary>
    [Serializable]
    public class MTMC33 {
        /// <summary>
        /// A number with no constructor parameter; callers set it directly after construction.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int usageTypeId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int distance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float processTime;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float force;

        public string side;
        public int objectId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC33(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue) {
            SetSide(sideValue);
            objectId = objectIdValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetSide(Side type) {
            side = type.ToString();
        }
    }

    /// <summary>
    /// Carries processTime in place of distance, with the same side, object and time span fields.
    /// </summary>
    [Serializable]
    public class MTMC34 {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float processTime;

        public string side;
        public int objectId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC34(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue) {
            SetSide(sideValue);
            objectId = objectIdValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetSide(Side type) {
            side = type.ToString();
        }
    }

    /// <summary>
    /// Carries distance, processTime and force together with side, object and time span.
    /// </summary>
    [Serializable]
    public class MTMC35 {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int distance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float processTime;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float force;

        public string side;
        public int objectId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC35(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue) {
            SetSide(sideValue);
            objectId = objectIdValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetSide(Side type) {
            side = type.ToString();
        }
    }

    #endregion

    #region C4 MTM

    /// <summary>
    /// Groups the five C4 record kinds under keys c41 to c45; null lists are omitted from the JSON.
    /// </summary>
    [Serializable]
    public class MTMC4 {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC41> c41;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC42> c42;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC43> c43;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC44> c44;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC45> c45;
    }

    /// <summary>
    /// Carries only a distance, a time span and a reference id, with no side or object.
    /// </summary>
    [Serializable]
    public class MTMC41 {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int distance;

        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        /// <summary>
        /// distance and referenceId stay 0 until a caller assigns them.
        /// </summary>
        public MTMC41(float timestampStartValue, float timestampEndValue) {
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }
    }

    /// <summary>
    /// Stores a word count over a time span; the count is passed in and never checked here.
    /// </summary>
    [Serializable]
    public class MTMC42 {
        public int wordCount;
        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC42(int wordCountValue, float timestampStartValue, float timestampEndValue) {
            wordCount = wordCountValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }
    }

    /// <summary>
    /// Same shape as MTMC42, with a character count in place of the word count.
    /// </summary>
    [Serializable]
    public class MTMC43 {
        public int characterCount;

        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC43(int characterCountValue, float timestampStartValue, float timestampEndValue) {
            characterCount = characterCountValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }
    }

    /// <summary>
    /// Stores a feature count over a time span.
    /// </summary>
    [Serializable]
    public class MTMC44 {
        public int featureCount;

        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC44(int featureCountValue, float timestampStartValue, float timestampEndValue) {
            featureCount = featureCountValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }
    }

    /// <summary>
    /// Same fields and constructor as MTMC44; the two differ only in the key they are listed under
    /// in MTMC4.
    /// </summary>
    [Serializable]
    public class MTMC45 {
        public int featureCount;

        public float timestampEnd;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC45(int featureCountValue, float timestampStartValue, float timestampEndValue) {
            featureCount = featureCountValue;
            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }
    }

    #endregion

    #region C5 MTM

    /// <summary>
    /// Groups the eight C5 record kinds under keys c51 to c58; null lists are omitted from the
    /// JSON.
    /// </summary>
    [Serializable]
    public class MTMC5 {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC51> c51;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC52> c52;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC53> c53;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC54> c54;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC55> c55;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC56> c56;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC57> c57;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC58> c58;
    }

    /// <summary>
    /// Posture record with a start time only and no end time.
    /// </summary>
    [Serializable]
    public class MTMC51 {
        public string posture;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC51(C51Posture postureValue, float timestampStartValue) {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Stores the C51Posture member name, unlike the other posture records, which store a range
        /// label.
        /// </summary>
        public void SetPosture(C51Posture type) {
            posture = type.ToString();
        }
    }

    /// <summary>
    /// Posture stays private, so it can only be set through the constructors or SetPosture.
    /// </summary>
    [Serializable]
    public class MTMC52 {
        /// <summary>
        /// SerializeField lets Unity serialize the private field, and JsonProperty makes Newtonsoft
        /// include it in the JSON.
        /// </summary>
        [SerializeField, JsonProperty] private string posture;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC52(C52Posture postureValue, float timestampStartValue) {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Takes a measured angle and sorts it into a class through the float SetPosture.
        /// </summary>
        public MTMC52(float postureValue, float timestampStartValue) {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Maps each class to its range label; a value that is not a named member gives an empty
        /// string.
        /// </summary>
        public void SetPosture(C52Posture value) {
            switch (value) {
                case C52Posture.MinusTenToFortyFive:
                    posture = "-10to45";
                    break;
                case C52Posture.FortySixToNinety:
                    posture = "46to90";
                    break;
                case C52Posture.NinetyOneToOneThirtyFive:
                    posture = "91to135";
                    break;
                case C52Posture.OneThirtySixToOneEighty:
                    posture = "136to180";
                    break;
                case C52Posture.OneEightyOneToThreeFortyNine:
                    posture = "181to349";
                    break;
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Sorts an angle into a class, each starting just above the one before, then lets the
        /// enum overload write the label, so the labels are defined in one place. Angles in no
        /// class get an empty string. For example, 45.5 falls into "46to90", and 350 or -11 lie
        /// outside every class.
        /// </summary>
        public void SetPosture(float value) {
            // Only this first class includes its lower bound, so -10 is accepted and -10.5 is not.
            if (value >= -10 && value <= 45) {
                SetPosture(C52Posture.MinusTenToFortyFive);
            }
            else if (value > 45 && value <= 90) {
                SetPosture(C52Posture.FortySixToNinety);
            }
            else if (value > 90 && value <= 135) {
                SetPosture(C52Posture.NinetyOneToOneThirtyFive);
            }
            else if (value > 135 && value <= 180) {
                SetPosture(C52Posture.OneThirtySixToOneEighty);
            }
            else if (value > 180 && value <= 349) {
                SetPosture(C52Posture.OneEightyOneToThreeFortyNine);
            }
            else {
                // NaN also ends here, because every comparison with it is false.
                posture = "";
            }
        }
    }

    /// <summary>
    /// Posture record in the same form as MTMC52, but with a public posture field and six angle
    /// classes.
    /// </summary>
    [Serializable]
    public class MTMC53 {
        public string posture;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC53(C53Posture postureValue, float timestampStartValue) {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        public MTMC53(float postureValue, float timestampStartValue) {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Labels for six classes from 0 to 359; a value that is not a named member gives an empty
        /// string.
        /// </summary>
        public void SetPosture(C53Posture value) {
            switch (value) {
                case C53Posture.ZeroToTwenty:
                    posture = "0to20";
                    break;
                case C53Posture.TwentyOneToFortyFive:
                    posture = "21to45";
                    break;
                case C53Posture.FortySixToSixty:
                    posture = "46to60";
                    break;
                case C53Posture.SixtyOneToOneTwenty:
                    posture = "61to120";
                    break;
                case C53Posture.OneTwentyOneToThreeThirty:
                    posture = "121to330";
                    break;
                case C53Posture.ThreeThirtyOneToThreeFiftyNine:
                    posture = "331to359";
                    break;
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Each class starts just above the one before, with the labels taken from the enum
        /// overload: 20.5 falls into the higher class. -1 and 359.5 match no class and give an
        /// empty string.
        /// </summary>
        public void SetPosture(float value) {
            // 00 is the same literal as 0, so 0 is the inclusive lower bound of the first class.
            if (value >= 00 && value <= 20) {
                SetPosture(C53Posture.ZeroToTwenty);
            }
            else if (value > 20 && value <= 45) {
                SetPosture(C53Posture.TwentyOneToFortyFive);
            }
            else if (value > 45 && value <= 60) {
                SetPosture(C53Posture.FortySixToSixty);
            }
            else if (value > 60 && value <= 120) {
                SetPosture(C53Posture.SixtyOneToOneTwenty);
            }
            else if (value > 120 && value <= 330) {
                // A wide class: 121 and 330 both give "121to330".
                SetPosture(C53Posture.OneTwentyOneToThreeThirty);
            }
            else if (value > 330 && value <= 359) {
                SetPosture(C53Posture.ThreeThirtyOneToThreeFiftyNine);
            }
            else {
                // Reached by negative angles, angles above 359 and NaN.
                posture = "";
            }
        }
    }

    /// <summary>
    /// Posture record with eight angle classes from -90 to 269, built either from the enum or from
    /// a measured angle.
    /// </summary>
    [Serializable]
    public class MTMC54 {
        public string posture;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC54(C54Posture postureValue, float timestampStartValue) {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        public MTMC54(float postureValue, float timestampStartValue) {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Labels for the eight classes; a value that is not a named member gives an empty string.
        /// </summary>
        public void SetPosture(C54Posture value) {
            switch (value) {
                case C54Posture.MinusNinetyToMinusFortySix:
                    posture = "-90to-46";
                    break;
                case C54Posture.MinusFortyFiveToMinusThirtyOne:
                    posture = "-45to-31";
                    break;
                case C54Posture.MinusThirtyToMinusSixteen:
                    posture = "-30to-16";
                    break;
                case C54Posture.MinusFifteenToFifteen:
                    posture = "-15to15";
                    break;
                case C54Posture.SixteenToThirty:
                    posture = "16to30";
                    break;
                case C54Posture.ThirtyOneToFortyFive:
                    posture = "31to45";
                    break;
                case C54Posture.FortySixToNinety:
                    posture = "46to90";
                    break;
                case C54Posture.NinetyOneToTwoSixtyNine:
                    posture = "91to269";
                    break;
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Each class starts just above the upper bound of the one before, so a value such as
        /// -45.5 or 15.5 falls into the higher class. Anything below -90 or above 269 gives an
        /// empty string.
        /// </summary>
        public void SetPosture(float value) {
            if (value >= -90 && value <= -46) {
                SetPosture(C54Posture.MinusNinetyToMinusFortySix);
            }
            else if (value > -46 && value <= -31) {
                SetPosture(C54Posture.MinusFortyFiveToMinusThirtyOne);
            }
            else if (value > -31 && value <= -16) {
                // Example: -30.5 lands here as "-30to-16", while -31 still falls in "-45to-31".
                SetPosture(C54Posture.MinusThirtyToMinusSixteen);
            }
            else if (value > -16 && value <= 15) {
                SetPosture(C54Posture.MinusFifteenToFifteen);
            }
            else if (value > 15 && value <= 30) {
                SetPosture(C54Posture.SixteenToThirty);
            }
            else if (value > 30 && value <= 45) {
                SetPosture(C54Posture.ThirtyOneToFortyFive);
            }
            else if (value > 45 && value <= 90) {
                SetPosture(C54Posture.FortySixToNinety);
            }
            else if (value > 90 && value <= 269) {
                SetPosture(C54Posture.NinetyOneToTwoSixtyNine);
            }
            else {
                // Values below -90, above 269, and NaN end here with an empty string.
                posture = "";
            }
        }
    }

    /// <summary>
    /// Posture record with six classes over the same span as MTMC54, where -90 to -31 and 31 to 90
    /// each form one class.
    /// </summary>
    [Serializable]
    public class MTMC55 {
        public string posture;
        public float timestampStart;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        public MTMC55(C55Posture postureValue, float timestampStartValue) {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        public MTMC55(float postureValue, float timestampStartValue) {
            SetPosture(postureValue);
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Labels for the six classes; a value that is not a named member gives an empty string.
        /// </summary>
        public void SetPosture(C55Posture value) {
            switch (value) {
                case C55Posture.MinusNinetyToMinusThirtyOne:
                    posture = "-90to-31";
                    break;
                case C55Posture.MinusThirtyToMinusSixteen:
                    posture = "-30to-16";
                    break;
                case C55Posture.MinusFifteenToFifteen:
                    posture = "-15to15";
                    break;
                case C55Posture.SixteenToThirty:
                    posture = "16to30";
                    break;
                case C55Posture.ThirtyOneToNinety:
                    posture = "31to90";
                    break;
                case C55Posture.NinetyOneToTwoSixtyNine:
                    posture = "91to269";
                    break;
                default:
                    posture = "";
                    break;
            }
        }

        /// <summary>
        /// Each class starts just above the one before, with the labels taken from the enum
        /// overload: 30.5 and -30.5 fall into the higher class. Values outside -90 to 269 match no
        /// class and give an empty string.
        /// </summary>
        public void SetPosture(float value) {
            if (value >= -90 && value <= -31) {
                SetPosture(C55Posture.MinusNinetyToMinusThirtyOne);
            }
            else if (value > -31 && value <= -16) {
                SetPosture(C55Posture.MinusThirtyToMinusSixteen);
            }
            else if (value > -16 && value <= 15) {
                SetPosture(C55Posture.MinusFifteenToFifteen);
            }
            else if (value > 15 && value <= 30) {
                SetPosture(C55Posture.SixteenToThirty);
            }
            else if (value > 30 && value <= 90) {
                // Example: 31 and 90 both give "31to90", and 90.5 falls into "91to269".
                SetPosture(C55Posture.ThirtyOneToNinety);
            }
            else if (value > 90 && value <= 269) {
                SetPosture(C55Posture.NinetyOneToTwoSixtyNine);
            }
            else {
                // Values below -90, above 269, and NaN end here with an empty string.
                posture = "";
            }
        }
    }

    #endregion
}
