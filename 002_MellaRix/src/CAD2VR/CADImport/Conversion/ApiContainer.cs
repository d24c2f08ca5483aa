using System;
using LorneNex;
using UnityEngine;

namespace CAD2VR.CADImport.Conversion
{
    public static class ApiContainer
    {
        private static IDtk_API _api;

        public static IDtk_API Api
        {
            get
            {
                if (_api is null)
                    StartApi();

                return _api;
            }
        }

        public static void StartApi()
        {
            var currentLicense = MellaRix.Singleton<MellaRix.ILicenseManager>.Instance.GetActiveLicense(
                MellaRix.Singleton<MellaRix.ILicenseManager>.Instance.IsTeldevelLicense);

            if (currentLicense == MellaRix.Licensing.LicenseType.None ||
                currentLicense == MellaRix.Licensing.LicenseType.Viewer)
                throw new Exception("Tried starting Dtk_API without valid CAD2VR license.");

            string serial;
            string serialTest;

            if (HasCustomDatakitLicense() == false)
            {
                serial = _serialCode;
                serialTest = _serialTestCode;
            }
            else
            {
                serial = "";
                serialTest = "";
            }

            EnableReaders();
            string tempPath = MellaRix.Singleton<MellaRix.Data.Import.ModelImportEnvironment>
                .Instance.GetTemporaryPath();
            try
            {
                _api = Dtk_API.StartApi(serial, tempPath, serialTest);
            }
            catch (Dtk_Exception e)
            {
                if (e.ErrorCode == (int) DtkErrorStatus.dtkErrorLicence &&
                    HasCustomDatakitLicense())
                    _api = Dtk_API.StartApi(_serialCode, tempPath, _serialTestCode);
                else
                    throw;
            }
        }

        private static void SetSchemaDir()
        {
            char directorySeparator = '/';
            string schemaDirPath = Application.dataPath + $"{directorySeparator}Schema";
            _api.SetSchemaDir(schemaDirPath);
        }

        private static bool HasCustomDatakitLicense()
        {
#if CAD2VR_CUSTOM_DATAKIT_LICENSE
            return true;
#else
            return false;
#endif
        }

        public static void StopApi()
        {
            Dtk_API.StopApi(_api);
            _api = null;
        }

        private static void EnableReaders()
        {
            var licenseManager = MellaRix.Singleton<MellaRix.ILicenseManager>.Instance;
            foreach (MellaRix.FileFormat.FormatID format in
                     licenseManager.GetSupportedFileFormats(licenseManager.IsTeldevelLicense))
            {
                switch (format)
                {
                    case MellaRix.FileFormat.FormatID._3DExperience:
                        Dtk_API.ActivateReader_3DExperience();
                        break;
                    case MellaRix.FileFormat.FormatID.ACIS:
                        Dtk_API.ActivateReader_ACIS();
                        break;
                    case MellaRix.FileFormat.FormatID.CADDS:
                        Dtk_API.ActivateReader_CADDS();
                        break;
                    case MellaRix.FileFormat.FormatID.CatiaV4:
                        Dtk_API.ActivateReader_CatiaV4();
                        break;
                    case MellaRix.FileFormat.FormatID.CatiaV5:
                        Dtk_API.ActivateReader_CatiaV5();
                        break;
                    case MellaRix.FileFormat.FormatID.CatiaV6:
                        Dtk_API.ActivateReader_CatiaV6();
                        break;
                    case MellaRix.FileFormat.FormatID.CreoView:
                        Dtk_API.ActivateReader_CreoView();
                        break;
                    case MellaRix.FileFormat.FormatID.Dental:
                        Dtk_API.ActivateReader_Dental();
                        break;
                    case MellaRix.FileFormat.FormatID.Dwg:
                        Dtk_API.ActivateReader_Dwg();
                        break;
                    case MellaRix.FileFormat.FormatID.CGR:
                        Dtk_API.ActivateReader_CGR();
                        break;
                    case MellaRix.FileFormat.FormatID.IFC:
                        Dtk_API.ActivateReader_IFC();
                        break;
                    case MellaRix.FileFormat.FormatID.IGES:
                        Dtk_API.ActivateReader_IGES();
                        break;
                    case MellaRix.FileFormat.FormatID.Inventor:
                        Dtk_API.ActivateReader_Inventor();
                        break;
                    case MellaRix.FileFormat.FormatID.JT:
                        Dtk_API.ActivateReader_JT();
                        break;
                    case MellaRix.FileFormat.FormatID.Parasolid:
                        Dtk_API.ActivateReader_Parasolid();
                        break;
                    case MellaRix.FileFormat.FormatID.PlmXml:
                        Dtk_API.ActivateReader_PlmXml();
                        break;
                    case MellaRix.FileFormat.FormatID.Creo_ProE:
                        Dtk_API.ActivateReader_Creo_ProE();
                        break;
                    case MellaRix.FileFormat.FormatID.Revit:
                        Dtk_API.ActivateReader_Revit();
                        break;
                    case MellaRix.FileFormat.FormatID.Rhino:
                        Dtk_API.ActivateReader_Rhino();
                        break;
                    case MellaRix.FileFormat.FormatID.SolidEdge:
                        Dtk_API.ActivateReader_SolidEdge();
                        break;
                    case MellaRix.FileFormat.FormatID.SolidWorks:
                        Dtk_API.ActivateReader_SolidWorks();
                        break;
                    case MellaRix.FileFormat.FormatID.STEP:
                        Dtk_API.ActivateReader_STEP();
                        break;
                    case MellaRix.FileFormat.FormatID.Stl:
                        Dtk_API.ActivateReader_STL();
                        break;
                    case MellaRix.FileFormat.FormatID.NX:
                        Dtk_API.ActivateReader_NX();
                        break;
                    case MellaRix.FileFormat.FormatID.VDA:
                        Dtk_API.ActivateReader_VDA();
                        break;
                    case MellaRix.FileFormat.FormatID.OBJ:
                        Dtk_API.ActivateReader_OBJ();
                        break;
                    case MellaRix.FileFormat.FormatID.FBX:
                        Dtk_API.ActivateReader_FBX();
                        break;
                    case MellaRix.FileFormat.FormatID.glTF:
                        Dtk_API.ActivateReader_glTF();
                        break;
                    case MellaRix.FileFormat.FormatID.XVR:
                        break;
                    default:
                        MellaRix.CCLogger.LogWarning("File Format with unknown CAD Reader detected: " + format);
                        break;
                }
            }
        }

        private static readonly string _serialCode =
            "<DATAKIT_SERIAL_CODE>";

        // no valid testkey set yet
        private static readonly string _serialTestCode =
            "";
    }
}
