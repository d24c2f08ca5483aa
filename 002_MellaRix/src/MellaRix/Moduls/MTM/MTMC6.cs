/*
 * Groups lists of MTMC61 through MTMC67 records in one object. Each list that is null is left out
 * of the JSON written by Newtonsoft.Json, so only the groups that were filled appear in the
 * output.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    [Serializable]
    public class MTMC6
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC61> c61;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC62> c62;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC63> c63;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC64> c64;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC65> c65;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC66> c66;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MTMC67> c67;
    }
}
