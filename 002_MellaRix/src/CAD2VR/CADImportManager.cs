/*
 * Declares ICADImportManager as implemented, but the class only has an empty parameterless
 * constructor.
 */
using UnityEngine;
using MellaRix;
using Dummiesman;

namespace CAD2VR {
    class CADImportManager : ICADImportManager {
        public CADImportManager() { }
    }
}
