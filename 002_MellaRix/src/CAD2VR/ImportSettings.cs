namespace CAD2VR {
    using UnityEngine;

    public struct ImportSettings {
        /// <summary>
        /// unit of Eve file assets. Will get scaled by this amound down for them to fit into size in meteres
        /// </summary>
        public Unit FileUnit;
        /// <summary>
        /// Constructor
        /// </summary>
        public ImportSettings(Unit fileUnit) {
            // As a struct, default(ImportSettings) skips this constructor and leaves FileUnit at
            // Unit's default value.
            FileUnit = fileUnit;
        }
    }
}
