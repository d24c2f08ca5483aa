/*
 * Holds the outcome of one licence check and answers queries about it. Start picks the source and
 * runs either LicenseVerification or the external manager's check. It then stores the free-version
 * flag and the accepted LicenseFile, logs, and fires one event. The three Get methods take the
 * source flag, normally IsTeldevelLicense, and give Viewer-level answers while no file is held.
 * Other components, such as LicenseModuleManager, read it through Singleton<ILicenseManager>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MellaRix.Localization;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Licensing
{
    /// <summary>
    /// Runs the licence check once at Start. A Teldevel key is used when one is found, otherwise the
    /// licence file. The outcome is reported through OnSuccess or OnLicenseError.
    /// </summary>
    public class LicenseManager : ILicenseManager
    {
        /// <summary>
        /// Starts true, so any query made before Start finishes reports the free version's limits.
        /// </summary>
        private bool _isFreeVersion = true;
        public override bool IsFreeVersion
        {
            get
            {
                return _isFreeVersion;
            }
        }
        /// <summary>
        /// Receives the error message text and is raised at most once, from Start, when the check
        /// fails.
        /// </summary>
        [SerializeField]
        public OnError OnLicenseError;

        /// <summary>
        /// Raised once from Start after a successful check, after the licence details have been
        /// logged.
        /// </summary>
        public UnityEvent OnSuccess;

        [Serializable]
        public class OnError : UnityEvent<string> { }

        /// <summary>
        /// The object that LicenseVerification serializes into the date-tracker file. Its full type
        /// name is the only one DateTrackerBinder accepts, so renaming or moving it makes existing
        /// tracker files unreadable. Because such a file still exists, it is not recreated, and the
        /// system-time check keeps failing.
        /// </summary>
        [Serializable]
        public class LicenseDateTracker
        {
            public DateTime lastValidatedDate;
        }

        /// <summary>
        /// Null until Start accepts a verified result. It stays null when verification failed, and
        /// also when a run passed with no file on disk. The getters treat null as Viewer with XVR
        /// only.
        /// </summary>
        private LicenseFile _licenseFile;

        private TELDEVEL.TeldevelLicenseManager.TeldevelLicenseManager _teldevelLicense;
        private bool _teldevelLicenseCheck;
        public override bool IsTeldevelLicense => _teldevelLicenseCheck;
        /// <summary>
        /// A missing file, version 0 or the free version all limit formats to XVR. These checks
        /// come before the Teldevel/file choice, so they apply to both sources.
        /// </summary>
        public override List<FileFormat.FormatID> GetSupportedFileFormats(bool teldevelLicenseCheck)
        {
            if (_licenseFile == null)
            {
                return new List<FileFormat.FormatID>() { FileFormat.FormatID.XVR };
            }
            if (_licenseFile.Version == 0)
            {
                return new List<FileFormat.FormatID>() { FileFormat.FormatID.XVR };
            }

            if (IsFreeVersion)
            {
                return new List<FileFormat.FormatID>() { FileFormat.FormatID.XVR };
            }

            if (teldevelLicenseCheck)
            {
                return _teldevelLicense.SupportedFileFormats.ToList();
            }
            else
            {
                return _licenseFile.License.SupportedFileFormats.ToList();
            }
        }

        /// <summary>
        /// Uses the same fallback order as GetSupportedFileFormats: no file, version 0 or the free
        /// version all yield Viewer before the chosen source is read.
        /// </summary>
        public override LicenseType GetActiveLicense(bool teldevelLicenseCheck)
        {
            if (_licenseFile == null)
            {
                return LicenseType.Viewer;
            }
            if (_licenseFile.Version == 0)
            {
                return LicenseType.Viewer;
            }
            if (IsFreeVersion)
            {
                return LicenseType.Viewer;
            }
            if (teldevelLicenseCheck == true)
            {
                return _teldevelLicense.ActiveLicense;
            }
            else
            {
                return _licenseFile.License.LicenseType;
            }

        }

        /// <summary>
        /// Returns null when no file is held. Unlike the other two getters it checks neither
        /// Version nor IsFreeVersion; LogLicenseInfo handles the null.
        /// </summary>
        public override List<Module.ModuleID> GetActiveModules(bool teldevelLicenseCheck)
        {
            if (_licenseFile == null)
            {
                return null;
            }
            if (teldevelLicenseCheck == true)
            {
                return _teldevelLicense.ActiveModules.ToList();
            }
            else
            {
                return _licenseFile.License.ActiveModules.ToList();
            }
        }


        [Obsolete]
        void Start()
        {
            // Keeps the manager alive across scene loads, so the single check made here serves the
            // whole session.
            DontDestroyOnLoad(this);
            _teldevelLicense = TELDEVEL.TeldevelLicenseManager.TeldevelLicenseManager.Instance;
            // True when a Teldevel licence is found. This choice fixes the source for every later
            // query through IsTeldevelLicense.
            _teldevelLicenseCheck = _teldevelLicense.StartLicenseCheck();

            LicenseVerification lv = new LicenseVerification();

            VerificationResult result;
            if (_teldevelLicenseCheck == true)
            {
                result = _teldevelLicense.VerifyLicense();
            }
            else
            {
                result = lv.VerifyLicense();
            }

            var valid = result.VerificationSuccessful;
            // Results are stored before any event fires, so listeners that query this manager see
            // the new state. A file that did not verify grants nothing, and a run that did not verify
            // keeps the free version's limits.
            _isFreeVersion = result.IsFreeVersion || !valid;
            _licenseFile = valid ? result.LicenseFile : null;
            // result.Error can be set even on success, as in the no-file case that still passes as
            // the free version. This is why the valid branch is tested first and returns before
            // any error is reported.
            var msg = result.Error;
            if (valid)
            {
                LogLicenseInfo();
                OnSuccess.Invoke();
                return;
            }
            else if (msg != null)
            {
                OnLicenseError.Invoke(msg.Msg);
                CCLogger.LogError(msg.Msg);
            }
            else
            {
                // Used when verification failed without naming a reason.
                OnLicenseError.Invoke(LocalizationManager.Instance.Messages.LICENSE_ERROR_DEFAULT.Msg);
                CCLogger.LogError(LocalizationManager.Instance.Messages.LICENSE_ERROR_DEFAULT.Msg);
            }
        }


        private void AndroidVRMTMLicense()
        {
            _isFreeVersion = false;
            _licenseFile = new LicenseFile()
            {
                Version = 1,
                License = new LicenseConfiguration_v1()
                {
                    CompanyName = "",
                    ExpirationDate = DateTime.MaxValue,
                    HostID = "",
                    LicenseType = LicenseType.Studio,
                    SupportedFileFormats = new FileFormat.FormatID[] { FileFormat.FormatID.XVR, FileFormat.FormatID.OBJ, FileFormat.FormatID.glTF, FileFormat.FormatID.VRML },
                    ActiveModules = new Module.ModuleID[] { Module.ModuleID.MTM, Module.ModuleID.COOP_2 },
                }
            };
        }
        private void AndroidVRViewerLicense()
        {
            _isFreeVersion = false;
            _licenseFile = new LicenseFile()
            {
                Version = 1,
                License = new LicenseConfiguration_v1()
                {
                    CompanyName = "",
                    ExpirationDate = DateTime.MaxValue,
                    HostID = "",
                    LicenseType = LicenseType.Studio,
                    SupportedFileFormats = new FileFormat.FormatID[] { FileFormat.FormatID.XVR, FileFormat.FormatID.OBJ, FileFormat.FormatID.glTF, FileFormat.FormatID.VRML },
                    ActiveModules = new Module.ModuleID[] { Module.ModuleID.COOP_2,  },
                }
            };
        }
        private void AndroidBasicLicense()
        {
            _isFreeVersion = false;
            _licenseFile = new LicenseFile()
            {
                Version = 1,
                License = new LicenseConfiguration_v1()
                {
                    CompanyName = "",
                    ExpirationDate = DateTime.MaxValue,
                    HostID = "",
                    LicenseType = LicenseType.Viewer,
                    SupportedFileFormats = new FileFormat.FormatID[] { FileFormat.FormatID.XVR, },
                    ActiveModules = new Module.ModuleID[] { Module.ModuleID.COOP_2  },
                }
            };
        }





        /// <summary>
        /// Writes the licence type, modules, formats and free flag as one log entry. Everything is
        /// read back through the public getters with the stored source flag, so the log matches
        /// what other components are told. Example: with no file held it logs License Type Viewer,
        /// an empty Modules line, Formats XVR and Free Version True.
        /// </summary>
        private void LogLicenseInfo()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("License Type: ");
            builder.Append(GetActiveLicense(_teldevelLicenseCheck).ToString());
            builder.AppendLine();

            builder.Append("Modules: ");

            var _activeModules = GetActiveModules(_teldevelLicenseCheck);
            if (_activeModules != null)
            {
                // The separator goes only between items: [MTM, COOP_2] gives "MTM, COOP_2" with no
                // trailing comma.
                for (int i = 0, len = _activeModules.Count; i < len; i++)
                {
                    builder.Append(_activeModules[i].ToString());
                    if (i != len - 1)
                    {
                        builder.Append(", ");
                    }
                }
            }
            


            builder.AppendLine();

            builder.Append("Formats: ");

            // Not null-checked, since GetSupportedFileFormats builds a list on every path.
            var _supportedFileFormats = GetSupportedFileFormats(_teldevelLicenseCheck);
            for (int i = 0, len = _supportedFileFormats.Count; i < len; i++)
            {
                builder.Append(_supportedFileFormats[i].ToString());
                if (i != len - 1)
                {
                    builder.Append(", ");
                }
            }

            builder.AppendLine();

            builder.Append("Free Version: ");
            builder.Append(IsFreeVersion);

            CCLogger.LogInfo(builder.ToString());
        }
    }
}
