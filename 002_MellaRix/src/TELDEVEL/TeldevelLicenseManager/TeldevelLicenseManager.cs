/*
 * Checks for a product license at startup and exposes what it grants. StartLicenseCheck reads
 * container data for FirmCode and ProductCode through ReadCmContainer. If that fails, it falls
 * back to reading a license file whose path it builds from those codes and LicenseExtension, and
 * it records the outcome and any container error. VerifyLicense packs these into a
 * VerificationResult. Reading the license for that result builds it once from the container's
 * product items, so StartLicenseCheck must run first. Until the license is built, the public
 * properties return null or Viewer.
 */
using System;
using System.IO;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using MellaRix;
using MellaRix.Module;
using static MellaRix.FileFormat;
using MellaRix.Localization;
using MellaRix.Licensing;

namespace TELDEVEL.TeldevelLicenseManager
{
    public class TeldevelLicenseManager : MellaRix.Singleton<TeldevelLicenseManager>
    {

        public string LicensePath = "";

        public string LicenseExtension = "TeldevelCmLif";

        public double FirmCode;

        public double ProductCode;

        [Tooltip("Launches the Debug panel to display the contents of the license file.")]
        public bool DebugLicense = false;

        public string[] ApplicationIdentifiers
        {
            get
            {
                // _lf is only filled the first time _licenseFile is read, which VerifyLicense
                // does, so before that call this returns null.
                if (_lf == null)
                    return null;
                return _lf.License.ApplicationIdentifiers;
            }
            private set
            {

            }
        }
        public LicenseType ActiveLicense
        {

            get
            {
                // With no license built yet, Viewer is reported as the fallback type.
                if (_lf == null)
                    return LicenseType.Viewer;
                return _lf.License.LicenseType;
            }
            private set
            {

            }
        }
        public ModuleID[] ActiveModules
        {
            get
            {
                if (_lf == null)
                    return null;
                return _lf.License.ActiveModules;
            }
            private set
            {

            }
        }
        public FormatID[] SupportedFileFormats
        {
            get
            {
                if (_lf == null)
                    return null;
                return _lf.License.SupportedFileFormats;
            }
            private set
            {

            }
        }

        private bool _verificationSuccessful = false;
     

        private bool _isFreeVersion;

        private MellaRix.Localization.Message _licenseError;


        private MellaRix.Licensing.LicenseFile _lf;

        private LicenseFile _licenseFile
        {
            get
            {
                // The license is built once and cached in _lf, so later changes to the container
                // are not picked up.
                if (_lf == null)
                {
                    _lf = new LicenseFile();

                    _lf.License = GetTestLCV1();
                    _lf.Version = 1;
                }

                return _lf;
            }
            set
            {

            }
        }
        private ReadCmContainer _cmContainer;

        /// <summary>
        /// Merges the modules and formats of every product item into one configuration, keeping the
        /// order of first appearance without duplicates: items with modules A,B and B,C give A,B,C.
        /// It needs _cmContainer, which only StartLicenseCheck assigns.
        /// </summary>
        private LicenseConfiguration_v1 GetTestLCV1()
        {

            List<ProductItemsContainer> vllist = _cmContainer.ItemsContainer;



            LicenseConfiguration_v1 vllicense = new LicenseConfiguration_v1();

            List<ModuleID> vlModuleList = new List<ModuleID>();

            List<FormatID> vlFormatList = new List<FormatID>();

            foreach (ProductItemsContainer item in vllist)
            {
                // These strings only feed the per-item log line below and are rebuilt for each
                // item.
                string vlFormatStr = "FileFormat = ";
                string vlModulStr = "Module = ";
                foreach (ModuleID m in item.Moduls)
                {
                    vlModulStr = vlModulStr + m.ToString() + "/";
                    if (!vlModuleList.Contains(m))
                    {
                        vlModuleList.Add(m);
                    }
                }
                foreach (FormatID f in item.Formats)
                {
                    vlFormatStr = vlFormatStr + f.ToString() + "/";
                    if (!vlFormatList.Contains(f))
                    {
                        vlFormatList.Add(f);
                    }
                }

                CCLogger.LogInfo(item.ExpirationTime + "***" + vlModulStr + "***" + vlFormatStr);
            }


            vllicense.ActiveModules = vlModuleList.ToArray();
            vllicense.ApplicationIdentifiers = new string[] { LicenseFile.XR_EASY_ID };
            vllicense.HostID = "";
            // The items' ExpirationTime values are only logged; the configuration's expiration is
            // set to today's date.
            vllicense.ExpirationDate = System.DateTime.Today;

            vllicense.SupportedFileFormats = vlFormatList.ToArray();

            return vllicense;
        }

        [System.Obsolete]
        public bool StartLicenseCheck()
        {
            // Check if user wants debug menu
            if (DebugLicense)
                Instantiate(((GameObject)Resources.Load("DebugingLicense")).transform);

            // The license folder sits in the parent of the application's data folder.
            string licensefolder = System.IO.Path.Combine(Directory.GetParent(Application.dataPath).FullName, "license");
            // FirmCode 10 and ProductCode 20 give "license\10_20.TeldevelCmLif".
            LicensePath = string.Format("{0}\\{1}_{2}.{3}", licensefolder, FirmCode, ProductCode,LicenseExtension);

            // Existence is checked up front so the fallback step can tell whether there is any
            // file to read.
            Boolean vlUseFile = File.Exists(LicensePath);


            _cmContainer = new ReadCmContainer();
            TeldevelFileKey local_wfk = new TeldevelFileKey();
            // The container is tried first. When it succeeds, the license file is never consulted.
            if (!_cmContainer.CmContainerData(FirmCode, ProductCode))
            {
                // The container error is kept even if the file fallback then succeeds, so a result
                // can carry an error while still reporting success.
                _licenseError =  _cmContainer.LicenseError; 

                if (vlUseFile == false) { _verificationSuccessful = false; return false; }

                if (!local_wfk.GetLicenseData(LicensePath, FirmCode))
                {
                    CCLogger.LogError("https://www.teldevel.com/us/support/user/downloads-user-software/file/download/9351.html");
                    _verificationSuccessful = false;
                    return false;
                }
            }

            // Reached when either the container read or the file fallback succeeded.
            _verificationSuccessful = true;
            return true;
        }

        /// <summary>
        /// Reading _licenseFile here builds the license on the first call, so this must follow
        /// StartLicenseCheck.
        /// </summary>
        public VerificationResult VerifyLicense()
        {
            

            return new VerificationResult
            {
                Error = _licenseError,
                IsFreeVersion = _isFreeVersion,
               
                VerificationSuccessful = _verificationSuccessful,
                LicenseFile = _licenseFile
            };
        }
    }
}
