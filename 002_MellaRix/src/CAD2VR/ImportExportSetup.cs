/*
 * Holds two integer tiling settings on one shared Singleton instance, each limited to -1..1.
 */
using MellaRix;

namespace CAD2VR {
    using UnityEngine;

    public class ImportExportSetup : Singleton<ImportExportSetup> {
        [Range(-1, 1)]
        public int TilingX = -1;
        [Range(-1, 1)]
        public int TilingY = 1;
    }
}
