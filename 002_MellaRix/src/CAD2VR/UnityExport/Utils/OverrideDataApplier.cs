/*
 * A class whose only member is a private MaterialSelector field, with no public members.
 */
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix;
using MellaRix.Configuration;
using MellaRix.Data.Import;
using UnityEngine;

namespace CAD2VR.UnityExport.Utils
{
    // placeholder class for override functionality
    public class OverrideDataApplier
    {
        private MaterialSelector _materialSelector;
    }
}
