/*
 * Keeps a LicenseContainer snapshot of the active licence and passes each new one to
 * OnLicenseContainer subscribers. Outside the editor, Awake builds a first snapshot from the
 * licence manager's current state. It then subscribes to OnSuccess and OnLicenseError, so the
 * outcome of the manager's Start replaces that snapshot. A Viewer or None licence, or any error,
 * yields the fallback: Viewer, no modules, XVR only. The getters read the latest snapshot.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Licensing
{
    public class LicenseModuleManager : Singleton<LicenseModuleManager>
    {
        /// <summary>
        /// Starts as an empty handler so Invoke works with no subscribers; every snapshot, fallback
        /// or real, is passed here.
        /// </summary>
        public System.Action<LicenseContainer> OnLicenseContainer = (x) => { };
        LicenseContainer _curentLicense;
        public LicenseContainer CurentLicense
        {
            get
            {
                return _curentLicense;
            }
            protected set
            {
            }
        }
        private void Awake()
        {
            base.Awake();
            // The registered ILicenseManager must be a LicenseManager, since its events are
            // subscribed below.
            LicenseManager licenseManager = Singleton<ILicenseManager>.Instance as LicenseManager;
            if (UserPermissions.IsEditor == false)
            {
                // If the licence manager's Start has not run yet, IsFreeVersion is still true and
                // this yields Viewer. The fallback is then used until OnSuccess replaces it.
                LicenseType active = Singleton<ILicenseManager>.Instance.GetActiveLicense(Singleton<ILicenseManager>.Instance.IsTeldevelLicense);
                
        
                if (active == LicenseType.Viewer || active == LicenseType.None)
                {
                    LicenseError();
                }
                else
                {
                    LicenseSuccess();
                }
            }
            // In the editor no snapshot is built above, so _curentLicense stays null until one of
            // these events fires.
            licenseManager.OnSuccess.AddListener(LicenseSuccess);
            licenseManager.OnLicenseError.AddListener(LicenseError);
        }

        /// <summary>
        /// The error text is ignored; the default value lets Awake call this directly.
        /// </summary>
        private void LicenseError(string error = "")
        {

            _curentLicense = new LicenseContainer();
            _curentLicense.Licens = LicenseType.Viewer;
            _curentLicense.Moduls = new List<Module.ModuleID>();
            _curentLicense.FileFormats = new List<FileFormat.FormatID>() { FileFormat.FormatID.XVR };
            OnLicenseContainer.Invoke(_curentLicense);
        }

        private void LicenseSuccess()
        {
            LicenseContainer();
        }

        /// <summary>
        /// All three values come from the licence manager using the same source flag, so Teldevel and
        /// file data are never mixed in one snapshot.
        /// </summary>
        private void LicenseContainer()
        {
            _curentLicense = new LicenseContainer();
            _curentLicense.Licens = Singleton<ILicenseManager>.Instance.GetActiveLicense(Singleton<ILicenseManager>.Instance.IsTeldevelLicense);
            // Moduls is null when the licence manager holds no file.
            _curentLicense.Moduls = Singleton<ILicenseManager>.Instance.GetActiveModules(Singleton<ILicenseManager>.Instance.IsTeldevelLicense);
            _curentLicense.FileFormats = Singleton<ILicenseManager>.Instance.GetSupportedFileFormats(Singleton<ILicenseManager>.Instance.IsTeldevelLicense);
            OnLicenseContainer.Invoke(_curentLicense);
        }


        /// <summary>
        /// Both a missing snapshot and LicenseType.None report Viewer.
        /// </summary>
        public LicenseType GetActiveLicense()
        {
            if (_curentLicense != null && _curentLicense.Licens != LicenseType.None)
            {
                return _curentLicense.Licens;
            }
            else
            {
                return LicenseType.Viewer;
            }


        }
        /// <summary>
        /// Returns the snapshot's own list, not a copy, so changes made by the caller alter the
        /// snapshot. An empty list is answered with a new empty list.
        /// </summary>
        public List<Module.ModuleID> GetActiveModules()
        {
            if (_curentLicense.Moduls.Count > 0)
            {
                return _curentLicense.Moduls;
            }
            else
            {
                return new List<Module.ModuleID>();
            }
        }
        /// <summary>
        /// Works the same way as GetActiveModules, for file formats.
        /// </summary>
        public List<FileFormat.FormatID> GetSupportedFileFormats()
        {

            if (_curentLicense.FileFormats.Count > 0)
            {
                return _curentLicense.FileFormats;
            }
            else
            {
                return new List<FileFormat.FormatID>();
            }
        }
    }
}
