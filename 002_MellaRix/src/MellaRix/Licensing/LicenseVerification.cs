/*
 * Checks the licence files on disk and reports the outcome as a VerificationResult. VerifyLicense
 * first makes sure the folders and the date tracker exist, then decides whether the free version
 * is still allowed. It then tries each matching file in turn: parse the XML and check its RSA
 * signature against the bundled public key. Only then does it check the host, expiry, application
 * identifier, folder access and clock. The date tracker stores the last time the clock was
 * accepted and moves forward on each passing clock check, so a clock set back before that time
 * fails. Both static fields are shared by every instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using MellaRix.Localization;
using UnityEngine;

namespace MellaRix.Licensing
{
    public class LicenseVerification
    {

        /// <summary>
        /// Last accepted clock time; ReadDateTracker loads it and UpdateDateTracker sets it.
        /// </summary>
        static DateTime _lastValidatedDate;
        /// <summary>
        /// Last successfully parsed licence file. VerifyFile writes it, and VerifyLicense copies it
        /// into the result after each file.
        /// </summary>
        static LicenseFile _licenseFile;


        public VerificationResult VerifyLicense()
        {
            Directory.CreateDirectory(IOUtility.LicenseDirectory);
            Directory.CreateDirectory(IOUtility.SecurityDirectory);
            // A missing tracker is created first with the current time, so ReadDateTracker can
            // succeed on a first run.
            if (!File.Exists(IOUtility.LicenseDateTrackerPath))
            {
                UpdateDateTracker();
            }

            VerificationResult result = new VerificationResult();

            // The free version is allowed only while the clock check passes and the fixed cutoff
            // has not been reached. This call also runs VerifySystemTime, which rewrites the
            // tracker.
            result.IsFreeVersion = CheckTimeRestriction();
            string[] files = Directory.GetFiles(IOUtility.LicenseDirectory, "*cclicense.xml");
            if (files.Length == 0)
            {
                result.Error = LocalizationManager.Instance.Messages.LICENSE_ERROR_404;
                // With no licence file the run still counts as successful while the free version
                // is allowed. The not-found error is set anyway, but LicenseManager reports errors
                // only for failed runs.
                result.VerificationSuccessful = result.IsFreeVersion;
                return result;
            }

            VerificationData dataCheck = new VerificationData();

            // The "_public" resource holds the RSA public key as XML, and every file is checked
            // against that one key.
            TextAsset pubKey = (TextAsset)Resources.Load("_public");
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(pubKey.text);
            // Files are tried in the order returned and the first fully valid one wins. If none is
            // valid, dataCheck holds the last file's flags, so the error message describes the
            // last file tried.
            foreach (string file in files)
            {
                dataCheck = VerifyFile(file, rsa);
                result.LicenseFile = _licenseFile;
                if (dataCheck.IsValid)
                {
                    result.IsFreeVersion = false;
                    break;
                }
            }


            if (!dataCheck.IsValid)
            {
                ShowErrorMessage(dataCheck, ref result);
            }

            result.VerificationSuccessful = dataCheck.IsValid;
            return result;
        }


        private bool CheckTimeRestriction()
        {
            // True from the start of the cutoff day onward, since the cutoff is a date at midnight
            // compared with the current time.
            var Obsolete = (DateTime.Compare(DateTime.Now, new DateTime(2026, 3, 31)) >= 0);
            return VerifySystemTime() && !Obsolete;
        }


        /// <summary>
        /// Returns all checks false when the file cannot be read or parsed. The remaining checks
        /// run only after the signature matches, so a bad signature leaves them false.
        /// </summary>
        private VerificationData VerifyFile(string file, RSACryptoServiceProvider rsa)
        {
            VerificationData dataCheck = new VerificationData();
            try
            {
                XmlSerializer reader = new XmlSerializer(typeof(LicenseFile));
                Encoding encoding = Encoding.GetEncoding("UTF-8");
                using (StreamReader sr = new StreamReader(file, encoding))
                using (XmlReader xmlReader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    _licenseFile = (LicenseFile)reader.Deserialize(xmlReader);
                }
            }
            catch
            {
                return dataCheck;
            }
            // The signature covers the BinaryFormatter bytes of the configuration object, not the
            // XML text. Those bytes include type, assembly and field names as well as values, so
            // changing the fields of either configuration class makes every existing file fail to
            // verify.
            BinaryFormatter bf = new BinaryFormatter();
            using (MemoryStream memoryStream = new MemoryStream())
            {
                bf.Serialize(memoryStream, GetLicenceConfigurationbject(_licenseFile));
                // Checksum is read as Base64, and the signature is verified over SHA1 with the
                // loaded public key.
                dataCheck.RsaResult = rsa.VerifyData(memoryStream.ToArray(), "SHA1", Convert.FromBase64String(_licenseFile.Checksum));
                if (dataCheck.RsaResult == true)
                {
                    dataCheck.HostIDResult = ContainsMacAddress(_licenseFile.License.HostID);
                    dataCheck.TimeLimitResult = IsValid(_licenseFile.License);
                    dataCheck.IdentifierResult = CheckApplicationIdentifier(_licenseFile.License.ApplicationIdentifiers);
                    dataCheck.DirectoryPermission = HasFolderPermissions();
                    // This second clock check of the run rewrites the tracker again with the
                    // current time.
                    dataCheck.SystemTimeValid = VerifySystemTime();
                }
            }
            return dataCheck;
        }

        /// <summary>
        /// Version 0 files are signed over the reduced LicenseConfiguration produced by the
        /// explicit cast, and later versions over the full LicenseConfiguration_v1. The else branch
        /// reads the static field, which in VerifyFile is the same object as the parameter.
        /// </summary>
        private object GetLicenceConfigurationbject(LicenseFile license)
        {
            if (license.Version == 0)
            {
                return (LicenseConfiguration)license.License;
            }
            else
            {
                return _licenseFile.License;
            }
        }
        /// <summary>
        /// Reports only the first failing check, in this order: signature, folder permission,
        /// clock, host, expiry, identifier. A bad signature always wins, because the other flags
        /// are never set in that case.
        /// </summary>
        private void ShowErrorMessage(VerificationData verificationData, ref VerificationResult result)
        {
            if (verificationData.RsaResult == false)
            {
                result.Error = LocalizationManager.Instance.Messages.LICENSE_ERROR_INVALID;
            }

            else if (verificationData.DirectoryPermission == false)
            {
                result.Error = LocalizationManager.Instance.Messages.LICENSE_ERROR_PERMISSION;
            }

            else if (verificationData.SystemTimeValid == false)
            {
                result.Error = LocalizationManager.Instance.Messages.LICENSE_ERROR_SYSTEMDATE;
            }
            else if (verificationData.HostIDResult == false)
            {
                result.Error = LocalizationManager.Instance.Messages.LICENSE_ERROR_MAC;
            }
            else if (verificationData.TimeLimitResult == false)
            {
                result.Error = LocalizationManager.Instance.Messages.LICENSE_ERROR_EXPIRED;
            }
            else if (verificationData.IdentifierResult == false)
            {
                result.Error = LocalizationManager.Instance.Messages.LICENSE_ERROR_IDENTIFIER;

            }
            else
            {
                result.Error = LocalizationManager.Instance.Messages.LICENSE_ERROR_DEFAULT;
            }
        }

        /// <summary>
        /// Inclusive check against the current time. An ExpirationDate with no time part stops
        /// passing as soon as that day begins.
        /// </summary>
        private bool IsValid(LicenseConfiguration_v1 license)
        {
            if (DateTime.Compare(license.ExpirationDate, DateTime.Now) >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// PhysicalAddress.ToString gives the hex digits with no separators, so HostID must be
        /// written that way; case is ignored. A match on any one adapter is enough.
        /// </summary>
        private bool ContainsMacAddress(string HostID)
        {
            var adapters = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface adapter in adapters)
            {
                if (adapter.GetPhysicalAddress().ToString().Equals(HostID, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A file with no identifiers (null) passes. An empty array fails, as does one that lacks
        /// XR_EASY_ID.
        /// </summary>
        private bool CheckApplicationIdentifier(string[] applicationIdentifiers)
        {
            if (applicationIdentifiers == null || applicationIdentifiers.Contains(LicenseFile.XR_EASY_ID))
            {
                return true;
            }

            return false;
        }



        /// <summary>
        /// Fails when the tracker cannot be read or holds a time later than now, and on failure the
        /// tracker is left unchanged. Example: stored 10:00 with the clock at 09:00 gives false,
        /// the stored value stays 10:00, and the check keeps failing until the clock passes it. On
        /// success the stored time moves forward to now.
        /// </summary>
        private bool VerifySystemTime()
        {
            bool readResult = ReadDateTracker();
            if (readResult == false)
            {
                return readResult;
            }

            //Gerneral time check
            var check1 = DateTime.Compare(_lastValidatedDate, DateTime.Now);
            if (check1 > 0)
            {
                return false;
            }

            bool writeResult = UpdateDateTracker();
            if (writeResult == false)
            {
                return writeResult;
            }
            return true;
        }

        /// <summary>
        /// Opens the tracker file for reading and then for writing, closing each at once; OpenWrite
        /// does not truncate. Any exception is logged and gives false.
        /// </summary>
        private bool HasFolderPermissions()
        {
            try
            {
                string fullPath = IOUtility.LicenseDateTrackerPath;
                using (FileStream fs = File.OpenRead(fullPath))
                {
                }
                using (FileStream fs = File.OpenWrite(fullPath))
                {
                }
                return true;
            }
            catch (Exception e)
            {
                CCLogger.LogError(e);
                return false;
            }
        }

        /// <summary>
        /// Only UnauthorizedAccessException becomes false; other IO errors reach the caller.
        /// _lastValidatedDate is set before the write, so it holds the new time even when the write
        /// fails.
        /// </summary>
        private bool UpdateDateTracker()
        {
            try
            {
                _lastValidatedDate = DateTime.Now;
                BinaryFormatter bf = new BinaryFormatter();
                using (FileStream file = File.Create(IOUtility.LicenseDateTrackerPath))
                {
                    LicenseManager.LicenseDateTracker date = new LicenseManager.LicenseDateTracker();
                    date.lastValidatedDate = _lastValidatedDate;
                    bf.Serialize(file, date);
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false for a missing file and for any read or deserialization error, which is
        /// logged at info level.
        /// </summary>
        private bool ReadDateTracker()
        {
            try
            {
                if (File.Exists(IOUtility.LicenseDateTrackerPath))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new DateTrackerBinder();
                    using (FileStream file = File.OpenRead(IOUtility.LicenseDateTrackerPath))
                    {
                        LicenseManager.LicenseDateTracker date = (LicenseManager.LicenseDateTracker)bf.Deserialize(file);
                        _lastValidatedDate = date.lastValidatedDate;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                CCLogger.LogInfo(e);
                return false;
            }
        }

        /// <summary>
        /// Limits deserialization of the tracker file to LicenseDateTracker. Any other type name
        /// throws, and ReadDateTracker turns that into false.
        /// </summary>
        private sealed class DateTrackerBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(LicenseManager.LicenseDateTracker).FullName)
                {
                    return typeof(LicenseManager.LicenseDateTracker);
                }
                throw new SerializationException("Unexpected type in date tracker: " + typeName);
            }
        }

        /// <summary>
        /// Flags for one file's checks, all false by default.
        /// </summary>
        private struct VerificationData
        {
            public bool RsaResult;
            public bool HostIDResult;
            public bool DirectoryPermission;
            public bool TimeLimitResult;
            public bool SystemTimeValid;
            public bool IdentifierResult;

            /// <summary>
            /// Requires the host, expiry, clock and identifier checks. These are set only after the
            /// signature matches, so a false RsaResult also makes this false.
            /// </summary>
            public bool IsValid => (HostIDResult && TimeLimitResult && SystemTimeValid && IdentifierResult);

            public override string ToString()
            {
                return $"IsValid: {IsValid}\nRsaResult: {RsaResult}\nHostIDResult: {HostIDResult}\nTimeLimitResult: {TimeLimitResult}\nSystemTimeValid: {SystemTimeValid}\nIdentifierResult: {IdentifierResult}";
            }
        }
    }
}
