/*
 * Holds one header entry: a numeric value, a name, and lists of doubles and strings; a new
 * instance starts with value -1, an empty name and empty lists.
 */
using UnityEngine;
using System.Collections.Generic;
using CAD2VR.FBXImport;

namespace CAD2VR.FBXImport
{
    public class HeaderProperties
    {
        public long HeaderValue { get; set; }
        public string HeaderName { get; set; }
        public List<double> HeaderElementDouble { get; set; }
        public List<string> HederElementString { get; set; }

        public HeaderProperties()
        {
            this.HeaderValue = -1;
            this.HeaderName = "";
            this.HeaderElementDouble = new List<double>();
            this.HederElementString = new List<string>();
        }
    }
}
