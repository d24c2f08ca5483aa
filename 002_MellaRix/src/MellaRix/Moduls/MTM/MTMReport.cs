using Newtonsoft.Json;

using System;
using System.Collections.Generic;

/* Notes
 * 
 * ---------------------------------------------------------------------- 
 * General
 * ---------------------------------------------------------------------- 
 * 
 * MTM tracks the processes performed by the respective user. It uses the 
 * MTM-UAS approach for reporting. MTM-UAS is a modified form of the 
 * MTM-UAS model according to Maynard and MTM Basics: Methods-Time-Measurement 
 * following Karger
 * 
 * While building a virtual world the worker has to be tracked. 
 * For this to happen we need to insert trackable objects and more importantly 
 * the tracking algorithms to trigger on specified movements. 
 * 
 * This emphasizes on the most common use-cases to track, everything will be update 
 * constantly together with the implementation.
 * 
 * ---------------------------------------------------------------------- 
 * Class - MTMReport.cs
 * ---------------------------------------------------------------------- 
 * 
 * Creating a report in which the information is saved
 * 
 */

namespace MellaRix.Moduls.MTM
{
    #region Primitive Element: Categorie Object
    /// <summary>
    /// Class for saving object information
    /// </summary>
    [Serializable]
    public class MTMObj
    {
        /// <summary>
        /// An int value representing the unique number of the element.
        /// </summary>
        public int objectId = -1;

        /// <summary>
        /// An int value representing the catalog number of the element.
        /// </summary>
        public int catalogId = -1;

        /// <summary>
        /// If available a string representing the name of the element.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string objectName;

        /// <summary>
        /// A float value representing the weight of the element in kg.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float weight;

        /// <summary>
        /// A float value representing the height of the element in mm.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float height;

        /// <summary>
        /// A float value representing the width of the element in mm.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float width;

        /// <summary>
        /// A float value representing the length of the element in mm.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float length;

        /// <summary>
        /// A bool value representing the risk of damage.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? damageRisk;

        /// <summary>
        /// A bool value representing the risk of injuring.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? injuryRisk;

        /// <summary>
        /// A bool value representing the risk of oily.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? oily;

        /// <summary>
        /// A bool value representing the risk of flexible.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? flexible;

        /// <summary>
        /// A bool value representing the risk of vibrating.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? vibrating;

        /// <summary>
        /// An int value representing one or more reference indicators.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int referenceId;

        /// <summary>
        /// Variables change the information outside of the class.
        /// </summary>
        protected MTMObj() { }

        /// <summary>
        /// Add the object to the list.
        /// </summary>
        /// <param name="objectIdValue">
        /// The initial value of the object ID.
        /// </param>
        /// <param name="catalogIdValue">
        /// The initial value of the catalog ID.
        /// </param>
        public MTMObj(int objectIdValue, int catalogIdValue)
        {
            objectId = objectIdValue;
            catalogId = catalogIdValue;
        }

        /// <summary>
        /// Get only the exact values of the element.
        /// </summary>
        /// <returns>
        /// An MTMObj class is only set with the exact values.
        /// </returns>
        public MTMObj GetNonNullVersion()
        {
            // The copy starts from the defaults, so fields left at 0, empty or null are not copied
            // and stay out of the JSON.
            MTMObj metadata = new MTMObj();

            // -1 marks an id that was never set; it is logged but still copied into the result.
            if (objectId == -1)
            {
                UnityEngine.Debug.LogError("IsNullOrEmpty objectId");
            }

            if (catalogId == -1)
            {
                UnityEngine.Debug.LogError("IsNullOrEmpty catalogId");
            }

            metadata.objectId = objectId;
            metadata.catalogId = catalogId;

            if (!String.IsNullOrEmpty(objectName))
            {
                metadata.objectName = objectName;
            }

            // A real value of exactly 0 cannot be told from unset and is dropped.
            if (weight != 0f)
            {
                metadata.weight = weight;
            }

            if (height != 0f)
            {
                metadata.height = height;
            }

            if (width != 0f)
            {
                metadata.width = width;
            }

            if (length != 0f)
            {
                metadata.length = length;
            }

            if (referenceId != 0)
            {
                metadata.referenceId = referenceId;
            }

            if (damageRisk != null)
            {
                metadata.damageRisk = damageRisk;
            }

            if (injuryRisk != null)
            {
                metadata.injuryRisk = injuryRisk;
            }

            if (oily != null)
            {
                metadata.oily = oily;
            }

            if (flexible != null)
            {
                metadata.flexible = flexible;
            }

            if (vibrating != null)
            {
                metadata.vibrating = vibrating;
            }

            return metadata;
        }
    }
    #endregion
    #region Primitive Element: Categorie 1

    #endregion
    #region Primitive Element: Categorie 2

    #endregion
    #region All Objects together

    /// <summary>
    /// Categorizes all actions in the MTM report.
    /// </summary>
    [Serializable]
    public class MTMReport
    {
        /// <summary>
        /// Version number of the report.
        /// </summary>
        public int version;

        /// <summary>
        /// Special objects of the report.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMObj> obj;

        /// <summary>
        /// A list of all body operations
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public MTMC1 c1;

        /// <summary>
        /// A list of all arm operations.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public MTMC2 c2;

        /// <summary>
        /// A list of all hand operations.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public MTMC3 c3;

        /// <summary>
        /// A list of all eye operations.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public MTMC4 c4;

        /// <summary>
        /// Serialized only when set, like the other categories.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public MTMC5 c5;

        /// <summary>
        /// Serialized only when set, like the other categories.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public MTMC6 c6;

        /// <summary>
        /// Variables change the information outside of the class.
        /// </summary>
        protected MTMReport() { }

        /// <summary>
        /// Initial setting of the report file.
        /// </summary>
        /// <param name="versionValue">
        /// Current version number of the report.
        /// </param>
        public MTMReport(int versionValue)
        {
            // The version is always written, even when every category is empty.
            this.version = versionValue;
        }

        /// <summary>
        /// Get only the exact values of the report.
        /// </summary>
        /// <returns>
        /// An MTMReport class is only set with the exact values.
        /// </returns>
        public MTMReport GetNonNullVersion()
        {
            MTMReport metadata = new MTMReport
            {
                version = this.version
            };

            // An empty list is left out just like a null one.
            if (obj != null)
            {
                if (obj.Count > 0)
                {
                    metadata.obj = obj;
                }
            }

            // Category objects are shared by reference, not copied.
            if (c1 != null)
            {
                metadata.c1 = c1;
            }
            if (c2 != null)
            {
                metadata.c2 = c2;
            }
            if (c3 != null)
            {
                metadata.c3 = c3;
            }
            if (c4 != null)
            {
                metadata.c4 = c4;
            }
            if (c5 != null)
            {
                metadata.c5 = c5;
            }
            if (c6 != null)
            {
                metadata.c6 = c6;
            }

            return metadata;
        }
    }
    #endregion
}
