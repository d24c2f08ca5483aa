/*
 * Answers every license query with fixed values, whatever the verified flag says. It reports a
 * non-free version without the IsTeldevelLicense flag, the format IDs with numeric values 0
 * through 23, only the None module and the None license type.
 */
using MellaRix.Licensing;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix
{
    public class ProxyLicenseManager : ILicenseManager
    {
        public override bool IsFreeVersion { get => false; }
        public override bool IsTeldevelLicense { get => false; }

        public override List<FileFormat.FormatID> GetSupportedFileFormats(bool verified)
        {
            List<FileFormat.FormatID> temp = new List<FileFormat.FormatID>();
            // Casts each integer from 0 to 23 to a format ID, so every enum value in that range
            // counts as supported.
            for (int i = 0; i < 24; i++)
            {
                temp.Add((FileFormat.FormatID)i);
            }
            return temp;
        }

        public override List<Module.ModuleID> GetActiveModules(bool verified)
        {
            return new List<Module.ModuleID>() { Module.ModuleID.None };
        }

        public override LicenseType GetActiveLicense(bool verified)
        {
            return LicenseType.None;
        }
    }
}
