/*
 * Plain holder for one licence snapshot: type, modules and formats. The constructor starts it at
 * LicenseType.None with empty, non-null lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Licensing
{
    public class LicenseContainer
    {
        public LicenseType Licens;
        public List<Module.ModuleID> Moduls;
        public List<FileFormat.FormatID> FileFormats;

        public LicenseContainer()
        {
            Licens = LicenseType.None;
            Moduls = new List<Module.ModuleID>();
            FileFormats = new List<FileFormat.FormatID>();
        }
    }
}
