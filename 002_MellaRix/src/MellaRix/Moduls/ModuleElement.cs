/*
 * Holds a license type, a list of module IDs and a COOPType as one plain data record with public
 * fields and three constructors.
 */
using System.Collections.Generic;
using MellaRix.Licensing;
using Newtonsoft.Json;

namespace MellaRix.Moduls
{

    public class ModuleElement
    {
        public LicenseType LicenseType;
        public List<Module.ModuleID> Moduls;
        public COOPType COOPType;

        /// <summary>
        /// Defaults to LicenseType.None, an empty module list and COOPType.None, so Moduls is not
        /// null after this constructor.
        /// </summary>
        public ModuleElement()
        {
            LicenseType = LicenseType.None;
            Moduls = new List<Module.ModuleID>();
            COOPType = COOPType.None;
        }

        /// <summary>
        /// Stores the caller's list reference as given and fixes COOPType to Offline.
        /// </summary>
        public ModuleElement(LicenseType type, List<Module.ModuleID> data)
        {
            LicenseType = type;
            Moduls = data;
            COOPType = COOPType.Offline;
        }

        public ModuleElement(LicenseType type, List<Module.ModuleID> data,COOPType coopType)
        {
            LicenseType = type;
            Moduls = data;
            COOPType = coopType;
        }
    }
}
