using MellaRix;
using MellaRix.Configuration;
using MellaRix.Data.Import;
using MellaRix.Tools;
using Siccity.GLTFUtility;
using UnityEngine;

/**
 * Script for the Root container for the exported assembly trees.
 */
namespace CAD2VR.UnityExport.ObjectScripts
{
    /**
     * Script for the Root container for the exported assembly trees.
     */
    public class AssemblyTreeScript : ComponentScript, IAssemblyTreeScript
    {
    }
}
