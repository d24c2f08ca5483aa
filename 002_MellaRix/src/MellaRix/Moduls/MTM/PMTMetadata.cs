/*
 * Holds serializable records of timed motion events, and groups them as lists in the MTMC1 and
 * MTMC2 containers for Newtonsoft.Json. Each record has start and end timestamps, an optional
 * reference id and its own details. Setters turn enum values into stored strings: the enum member
 * name, or for rotation range and tolerance a fixed range label. A caller fills a record through
 * its public constructor and setters, then calls GetNonNullVersion to get a fresh copy. Required
 * fields are logged when they look unset but are still copied; optional fields are copied only
 * when set, so unset strings and lists stay null and Json.NET leaves them out.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MellaRix.Moduls.MTM
{
    #region MTMC1

    /// <summary>
    /// Container for the two first-group record lists; a null list is left out of the JSON, while
    /// an empty list is still written as an empty array.
    /// </summary>
    [Serializable]
    public class MTMC1
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC11> c11;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC12> c12;
    }

    /// <summary>
    /// Timed record with a distance and an optional step count, direction and floor condition;
    /// GetNonNullVersion treats a distance of -1 as unset.
    /// </summary>
    [Serializable]
    public class MTMC11
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int steps;

        public float distance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string direction;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string floorCondition;

        public float timestampEnd;
        public float timestampStart;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        /// <summary>
        /// Parameterless constructor that GetNonNullVersion uses to start the copy from default
        /// values: 0 for numbers and null for strings.
        /// </summary>
        protected MTMC11() { }

        /// <summary>
        /// Note the argument order: the end timestamp comes before the start here, while the MTMC21
        /// to MTMC26 constructors take start before end.
        /// </summary>
        public MTMC11(float distanceValue, float timestampEndValue, float timestampStartValue)
        {
            distance = distanceValue;

            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Stores the enum member name, so renaming a C11Direction member changes the serialized
        /// text.
        /// </summary>
        public void SetDirection(C11Direction type)
        {
            direction = type.ToString();
        }

        public void SetFloorCondition(FloorCondition type)
        {
            floorCondition = type.ToString();
        }

        /// <summary>
        /// Builds a new instance and leaves this one unchanged. Optional values are copied only
        /// when set: with steps 0, direction null and referenceId -2, the copy keeps steps 0,
        /// direction null and referenceId 0, so the null direction is dropped from the JSON.
        /// </summary>
        public MTMC11 GetNonNullVersion()
        {
            MTMC11 mtmC11 = new MTMC11();

            // These checks only write an error to Unity's console; they neither throw nor stop the
            // copy, so a 0 timestamp still ends up in the result.
            if (distance == -1)
                UnityEngine.Debug.LogError("IsNullOrEmpty distance");
            if (timestampStart == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampStart");
            if (timestampEnd == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampEnd");

            mtmC11.distance = distance;
            mtmC11.timestampStart = timestampStart;
            mtmC11.timestampEnd = timestampEnd;

            // Empty strings are not copied, so an empty direction or floor condition becomes null
            // in the copy and is omitted from the JSON.
            if (!string.IsNullOrEmpty(direction)) mtmC11.direction = direction;
            if (!string.IsNullOrEmpty(floorCondition)) mtmC11.floorCondition = floorCondition;
            if (steps > 0) mtmC11.steps = steps;
            // A negative id is not carried over; the copy then holds 0 instead of the negative
            // value.
            if (referenceId >= 0) mtmC11.referenceId = referenceId;

            return mtmC11;
        }
    }

    /// <summary>
    /// Timed rotation record whose range is stored as one of three fixed labels.
    /// </summary>
    [Serializable]
    public class MTMC12
    {
        public string rotationRange;
        public float timestampEnd;
        public float timestampStart;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        protected MTMC12() { }

        /// <summary>
        /// Takes the end timestamp before the start, like MTMC11.
        /// </summary>
        public MTMC12(C12RotationRangeType type, float timestampEndValue, float timestampStartValue)
        {
            SetRotationRange(type);

            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        /// <summary>
        /// Maps each of the three range kinds to its label. There is no default branch, so any
        /// other value leaves rotationRange as it was: null on a fresh object, which
        /// GetNonNullVersion then reports.
        /// </summary>
        public void SetRotationRange(C12RotationRangeType type)
        {
            switch (type)
            {
                case C12RotationRangeType.From45to89:
                    rotationRange = "45to89";
                    break;
                case C12RotationRangeType.From90to180:
                    rotationRange = "90to180";
                    break;
                case C12RotationRangeType.Above180:
                    rotationRange = "above180";
                    break;
            }
        }

        /// <summary>
        /// Same copy pattern as MTMC11: rotationRange and both timestamps are always copied, even
        /// when logged as missing, and referenceId only when it is not negative.
        /// </summary>
        public MTMC12 GetNonNullVersion()
        {
            MTMC12 mtmC12 = new MTMC12();

            if (string.IsNullOrEmpty(rotationRange)) UnityEngine.Debug.LogError("IsNullOrEmpty rotationRange");
            if (timestampStart == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampStart");
            if (timestampEnd == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampEnd");

            mtmC12.rotationRange = rotationRange;
            mtmC12.timestampEnd = timestampEnd;
            mtmC12.timestampStart = timestampStart;
            if (referenceId >= 0) mtmC12.referenceId = referenceId;

            return mtmC12;
        }
    }

    #endregion MTMC1

    #region MTMC2

    /// <summary>
    /// Container for the second-group record lists; each list that is null is omitted from the
    /// JSON.
    /// </summary>
    [Serializable]
    public class MTMC2
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC21> c21;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC22> c22;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC23> c23;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC24> c24;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC25> c25;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC26> c26;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC27> c27;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC28> c28;
    }

    /// <summary>
    /// Timed record tied to a side and an object, with optional distance, grasp type, supply, part
    /// ids and tool section.
    /// </summary>
    [Serializable]
    public class MTMC21
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float distance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string graspType;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string supply;

        /// <summary>
        /// Starts as an empty string, which the IsNullOrEmpty check in GetNonNullVersion treats the
        /// same as null.
        /// </summary>
        public string side = "";

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<int> objectPartIds;

        /// <summary>
        /// Starts at -1 to mark an object id that was never given; GetNonNullVersion logs an error
        /// while the value is still -1.
        /// </summary>
        public int objectId = -1;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        protected MTMC21() { }

        /// <summary>
        /// Takes start before end, the reverse of MTMC11 and MTMC12.
        /// </summary>
        public MTMC21(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue)
        {
            SetSide(sideValue);
            objectId = objectIdValue;

            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetGraspType(ArmGraspType type)
        {
            graspType = type.ToString();
        }

        public void SetArmSupply(ArmSupply type)
        {
            supply = type.ToString();
        }

        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        /// <summary>
        /// A distance of exactly 0 counts as unset and is not copied, so in the copy a real 0 looks
        /// the same as no value. The part id list is assigned by reference: the copy and this
        /// object share one list, and later changes to it show in both.
        /// </summary>
        public MTMC21 GetNonNullVersion()
        {
            MTMC21 mtmC21 = new MTMC21();

            if (string.IsNullOrEmpty(side)) UnityEngine.Debug.LogError("IsNullOrEmpty side");
            if (objectId == -1) UnityEngine.Debug.LogError("IsNullOrEmpty objectId");
            if (timestampStart == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampStart");
            if (timestampEnd == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampEnd");

            mtmC21.side = side;
            mtmC21.objectId = objectId;
            mtmC21.timestampStart = timestampStart;
            mtmC21.timestampEnd = timestampEnd;

            if (distance != 0f) mtmC21.distance = distance;
            if (!string.IsNullOrEmpty(graspType)) mtmC21.graspType = graspType;
            if (!string.IsNullOrEmpty(supply)) mtmC21.supply = supply;
            // A null list and an empty list both leave the copy's list null, so neither is written
            // to the JSON.
            if (objectPartIds != null && objectPartIds.Count > 0) mtmC21.objectPartIds = objectPartIds;
            if (!string.IsNullOrEmpty(toolSection)) mtmC21.toolSection = toolSection;
            if (referenceId >= 0) mtmC21.referenceId = referenceId;

            return mtmC21;
        }
    }

    /// <summary>
    /// Same shape as MTMC21 without the supply field; the remaining fields and copy rules match.
    /// </summary>
    [Serializable]
    public class MTMC22
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float distance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string graspType;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<int> objectPartIds;

        public string side;

        /// <summary>
        /// -1 marks a missing object id, as in MTMC21.
        /// </summary>
        public int objectId = -1;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [UnityEngine.SerializeField] 
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [UnityEngine.SerializeField]
        public int referenceId;

        protected MTMC22() { }

        public MTMC22(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue)
        {
            SetSide(sideValue);
            objectId = objectIdValue;

            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetGraspType(ArmGraspType type)
        {
            graspType = type.ToString();
        }

        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        /// <summary>
        /// Copies side, object id and both timestamps unconditionally after logging any that look
        /// unset; optional values follow the MTMC21 rules.
        /// </summary>
        public MTMC22 GetNonNullVersion()
        {
            MTMC22 mtmC22 = new MTMC22();

            if (string.IsNullOrEmpty(side)) UnityEngine.Debug.LogError("IsNullOrEmpty side");
            if (objectId == -1) UnityEngine.Debug.LogError("IsNullOrEmpty objectId");
            if (timestampStart == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampStart");
            if (timestampEnd == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampEnd");

            mtmC22.timestampStart = timestampStart;
            mtmC22.objectId = objectId;
            mtmC22.side = side;
            mtmC22.timestampEnd = timestampEnd;

            if (distance != 0f) mtmC22.distance = distance;
            if (!string.IsNullOrEmpty(graspType)) mtmC22.graspType = graspType;
            if (objectPartIds != null && objectPartIds.Count > 0) mtmC22.objectPartIds = objectPartIds;
            if (!string.IsNullOrEmpty(toolSection)) mtmC22.toolSection = toolSection;
            if (referenceId >= 0) mtmC22.referenceId = referenceId;

            return mtmC22;
        }
    }

    /// <summary>
    /// Largest record: it adds a usage type id, tolerance label, symmetry, force and process time
    /// to the MTMC21-style fields.
    /// </summary>
    [Serializable]
    public class MTMC23
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int usageTypeId;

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

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float processTime;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<int> objectPartIds;

        public string side;

        /// <summary>
        /// Has no -1 initializer, so an object built through the protected constructor starts with
        /// 0 here.
        /// </summary>
        public int objectId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        protected MTMC23() { }


        public MTMC23(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue)
        {
            SetSide(sideValue);
            objectId = objectIdValue;

            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetGraspType(ArmGraspType type)
        {
            graspType = type.ToString();
        }

        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        public void SetSymmetry(ArmSymmetry type)
        {
            symmetry = type.ToString();
        }

        /// <summary>
        /// Maps each of the five tolerance kinds to its fixed label; any other value stores an
        /// empty string, which GetNonNullVersion then drops.
        /// </summary>
        public void SetTolerance(ArmTolerance value)
        {
            string newValue;

            switch (value)
            {
                case ArmTolerance.ZeroToPointFour:
                    newValue = "0to0.4";
                    break;

                case ArmTolerance.PointFiveToOnePointFive:
                    newValue = "0.5to1.5";
                    break;

                case ArmTolerance.OnePointSixToSix:
                    newValue = "1.6to6";
                    break;

                case ArmTolerance.SixPointOneToTwelvePointFive:
                    newValue = "6.1to12.5";
                    break;

                case ArmTolerance.AboveTwelvePointFive:
                    newValue = "above12.5";
                    break;

                default:
                    newValue = "";
                    break;
            }

            tolerance = newValue;
        }

        /// <summary>
        /// Picks the label whose closed range holds the value. Values between two ranges, such as
        /// 0.45, 1.55 or 6.05, match no branch and store an empty string; so do negative values and
        /// NaN. 12.5 itself falls in 6.1to12.5, and 12.6 in above12.5.
        /// </summary>
        public void SetTolerance(float value)
        {
            if (value >= 0f && value <= 0.4f)
            {
                tolerance = "0to0.4";
            }
            else if (value >= 0.5f && value <= 1.5f)
            {
                tolerance = "0.5to1.5";
            }
            else if (value >= 1.6f && value <= 6f)
            {
                tolerance = "1.6to6";
            }
            else if (value >= 6.1f && value <= 12.5f)
            {
                tolerance = "6.1to12.5";
            }
            else if (value > 12.5f)
            {
                tolerance = "above12.5";
            }
            else
            {
                tolerance = "";
            }
        }

        /// <summary>
        /// Besides the shared rules, usageTypeId is copied only when it is not negative, so -1
        /// becomes 0 in the copy. Force and processTime are copied only when they are not exactly
        /// 0.
        /// </summary>
        public MTMC23 GetNonNullVersion()
        {
            MTMC23 mtmC23 = new MTMC23();

            if (string.IsNullOrEmpty(side)) UnityEngine.Debug.LogError("IsNullOrEmpty side");
            if (objectId == -1) UnityEngine.Debug.LogError("IsNullOrEmpty objectId");
            if (timestampStart == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampStart");
            if (timestampEnd == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampEnd");

            mtmC23.timestampStart = timestampStart;
            mtmC23.objectId = objectId;
            mtmC23.side = side;
            mtmC23.timestampEnd = timestampEnd;

            if (usageTypeId >= 0) mtmC23.usageTypeId = usageTypeId;
            if (distance != 0f) mtmC23.distance = distance;
            if (!string.IsNullOrEmpty(graspType)) mtmC23.graspType = graspType;
            if (!string.IsNullOrEmpty(tolerance)) mtmC23.tolerance = tolerance;
            if (!string.IsNullOrEmpty(symmetry)) mtmC23.symmetry = symmetry;
            if (force != 0f) mtmC23.force = force;
            if (processTime != 0f) mtmC23.processTime = processTime;
            if (objectPartIds != null && objectPartIds.Count > 0) mtmC23.objectPartIds = objectPartIds;
            if (!string.IsNullOrEmpty(toolSection)) mtmC23.toolSection = toolSection;
            if (referenceId >= 0) mtmC23.referenceId = referenceId;

            return mtmC23;
        }
    }

    /// <summary>
    /// Same fields and copy rules as MTMC22, except that objectId has no -1 initializer and starts
    /// at 0.
    /// </summary>
    [Serializable]
    public class MTMC24
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float distance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string graspType;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<int> objectPartIds;

        public string side;

        public int objectId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        protected MTMC24() { }

        public MTMC24(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue)
        {
            SetSide(sideValue);
            objectId = objectIdValue;

            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetGraspType(ArmGraspType type)
        {
            graspType = type.ToString();
        }
        
        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        public MTMC24 GetNonNullVersion()
        {
            MTMC24 mtmC24 = new MTMC24();

            if (string.IsNullOrEmpty(side)) UnityEngine.Debug.LogError("IsNullOrEmpty side");
            if (objectId == -1) UnityEngine.Debug.LogError("IsNullOrEmpty objectId");
            if (timestampStart == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampStart");
            if (timestampEnd == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampEnd");

            mtmC24.timestampStart = timestampStart;
            mtmC24.objectId = objectId;
            mtmC24.side = side;
            mtmC24.timestampEnd = timestampEnd;

            if (distance != 0f) mtmC24.distance = distance;
            if (!string.IsNullOrEmpty(graspType)) mtmC24.graspType = graspType;
            if (objectPartIds != null && objectPartIds.Count > 0) mtmC24.objectPartIds = objectPartIds;
            if (!string.IsNullOrEmpty(toolSection)) mtmC24.toolSection = toolSection;
            if (referenceId >= 0) mtmC24.referenceId = referenceId;

            return mtmC24;
        }
    }

    /// <summary>
    /// MTMC24 plus a tolerance label, set through the same two SetTolerance overloads as MTMC23.
    /// </summary>
    [Serializable]
    public class MTMC25
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float distance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string graspType;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string tolerance;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<int> objectPartIds;

        public string side;

        public int objectId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        protected MTMC25() { }

        public MTMC25(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue)
        {
            SetSide(sideValue);
            objectId = objectIdValue;

            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetGraspType(ArmGraspType type)
        {
            graspType = type.ToString();
        }

        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        public void SetTolerance(ArmTolerance value)
        {
            string newValue;

            switch (value)
            {
                case ArmTolerance.ZeroToPointFour:
                    newValue = "0to0.4";
                    break;

                case ArmTolerance.PointFiveToOnePointFive:
                    newValue = "0.5to1.5";
                    break;

                case ArmTolerance.OnePointSixToSix:
                    newValue = "1.6to6";
                    break;

                case ArmTolerance.SixPointOneToTwelvePointFive:
                    newValue = "6.1to12.5";
                    break;

                case ArmTolerance.AboveTwelvePointFive:
                    newValue = "above12.5";
                    break;

                default:
                    newValue = "";
                    break;
            }

            tolerance = newValue;
        }

        /// <summary>
        /// Same ranges as the MTMC23 float overload: a value between two ranges, such as 1.55,
        /// stores an empty string.
        /// </summary>
        public void SetTolerance(float value)
        {
            if (value >= 0f && value <= 0.4f)
            {
                tolerance = "0to0.4";
            }
            else if (value >= 0.5f && value <= 1.5f)
            {
                tolerance = "0.5to1.5";
            }
            else if (value >= 1.6f && value <= 6f)
            {
                tolerance = "1.6to6";
            }
            else if (value >= 6.1f && value <= 12.5f)
            {
                tolerance = "6.1to12.5";
            }
            else if (value > 12.5f)
            {
                tolerance = "above12.5";
            }
            else
            {
                tolerance = "";
            }
        }

        /// <summary>
        /// Copies tolerance only when it is non-empty, so an out-of-range value given to
        /// SetTolerance leaves the copy's tolerance null.
        /// </summary>
        public MTMC25 GetNonNullVersion()
        {
            MTMC25 mtmC25 = new MTMC25();

            if (string.IsNullOrEmpty(side)) UnityEngine.Debug.LogError("IsNullOrEmpty side");
            if (objectId == -1) UnityEngine.Debug.LogError("IsNullOrEmpty objectId");
            if (timestampStart == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampStart");
            if (timestampEnd == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampEnd");

            mtmC25.timestampStart = timestampStart;
            mtmC25.objectId = objectId;
            mtmC25.side = side;
            mtmC25.timestampEnd = timestampEnd;

            if (distance != 0f) mtmC25.distance = distance;
            if (!string.IsNullOrEmpty(graspType)) mtmC25.graspType = graspType;
            if (!string.IsNullOrEmpty(tolerance)) mtmC25.tolerance = tolerance;
            if (objectPartIds != null && objectPartIds.Count > 0) mtmC25.objectPartIds = objectPartIds;
            if (!string.IsNullOrEmpty(toolSection)) mtmC25.toolSection = toolSection;
            if (referenceId >= 0) mtmC25.referenceId = referenceId;

            return mtmC25;
        }
    }

    /// <summary>
    /// Timed record with a grasp type and process time but no distance; its copy rules follow the
    /// other second-group records.
    /// </summary>
    [Serializable]
    public class MTMC26
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string graspType;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float processTime;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<int> objectPartIds;

        public string side;

        public int objectId;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string toolSection;

        public float timestampEnd;
        public float timestampStart;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        protected MTMC26() { }

        public MTMC26(Side sideValue, int objectIdValue, float timestampStartValue, float timestampEndValue)
        {
            SetSide(sideValue);
            objectId = objectIdValue;

            timestampEnd = timestampEndValue;
            timestampStart = timestampStartValue;
        }

        public void SetGraspType(ArmGraspType type)
        {
            graspType = type.ToString();
        }

        public void SetSide(Side type)
        {
            side = type.ToString();
        }

        /// <summary>
        /// A processTime of exactly 0 counts as unset and is not copied.
        /// </summary>
        public MTMC26 GetNonNullVersion()
        {
            MTMC26 mtmC26 = new MTMC26();

            if (string.IsNullOrEmpty(side)) UnityEngine.Debug.LogError("IsNullOrEmpty side");
            if (objectId == -1) UnityEngine.Debug.LogError("IsNullOrEmpty objectId");
            if (timestampStart == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampStart");
            if (timestampEnd == 0) UnityEngine.Debug.LogError("IsNullOrEmpty timestampEnd");

            mtmC26.timestampStart = timestampStart;
            mtmC26.objectId = objectId;
            mtmC26.side = side;
            mtmC26.timestampEnd = timestampEnd;

            if (!string.IsNullOrEmpty(graspType)) mtmC26.graspType = graspType;
            if (processTime != 0f) mtmC26.processTime = processTime;
            if (objectPartIds != null && objectPartIds.Count > 0) mtmC26.objectPartIds = objectPartIds;
            if (!string.IsNullOrEmpty(toolSection)) mtmC26.toolSection = toolSection;
            if (referenceId >= 0) mtmC26.referenceId = referenceId;

            return mtmC26;
        }
    }

    #endregion MTMC2
}
