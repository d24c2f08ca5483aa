using System;
using System.Collections.Generic;
using System.IO;
using MellaRix.Licensing;
using Xunit;

namespace MellaRix.Tests.Start
{
    public class LicenceStartTests : StartHost
    {
        [Fact]
        public void LicenceSceneEndsInTheFreeViewerLicence()
        {
            UnityEngine.StandIn.Player.LoadScene(MellaRix.Player.Scenes.License);
            var licenseManager = (LicenseManager)Singleton<ILicenseManager>.Instance;
            var errors = new List<string>();
            licenseManager.OnLicenseError.AddListener(errors.Add);
            Frames(3);

            Assert.Equal(new[] { "No licence file found." }, errors);
            // Past the free period's cutoff too, the run keeps the free version's limits.
            Assert.True(licenseManager.IsFreeVersion);
            Assert.Equal(LicenseType.Viewer, licenseManager.GetActiveLicense(licenseManager.IsTeldevelLicense));
            Assert.Equal(new[] { FileFormat.FormatID.XVR }, licenseManager.GetSupportedFileFormats(licenseManager.IsTeldevelLicense));
        }

        /// <summary>
        /// A licence file that is no licence XML, and one whose checksum is no signature of its content by the
        /// app's key, are both refused as invalid; neither grants what it lists.
        /// </summary>
        [Theory]
        [InlineData("not a licence")]
        [InlineData("<LicenseFile><License><CompanyName>X</CompanyName><ExpirationDate>2999-01-01T00:00:00</ExpirationDate>"
                    + "<HostID /><LicenseType>Studio</LicenseType><SupportedFileFormats><FormatID>OBJ</FormatID></SupportedFileFormats>"
                    + "<ActiveModules><ModuleID>MTM</ModuleID></ActiveModules></License><Checksum>{0}</Checksum><Version>1</Version></LicenseFile>")]
        public void ALicenceFileThatDoesNotVerifyIsRefusedWithItsMessage(string content)
        {
            Directory.CreateDirectory(Path.Combine(AppRoot, "license"));
            File.WriteAllText(Path.Combine(AppRoot, "license", "test_cclicense.xml"),
                string.Format(content, Convert.ToBase64String(new byte[256])));
            UnityEngine.StandIn.Player.LoadScene(MellaRix.Player.Scenes.License);
            var licenseManager = (LicenseManager)Singleton<ILicenseManager>.Instance;
            var errors = new List<string>();
            licenseManager.OnLicenseError.AddListener(errors.Add);
            Frames(3);

            Assert.Equal(new[] { "The licence file is invalid." }, errors);
            Assert.Equal(LicenseType.Viewer, licenseManager.GetActiveLicense(licenseManager.IsTeldevelLicense));
            Assert.Equal(new[] { FileFormat.FormatID.XVR }, licenseManager.GetSupportedFileFormats(licenseManager.IsTeldevelLicense));
        }

        /// <summary>Tries behind the dialog begin with <c>main</c>: the check runs there too and nothing passes it.</summary>
        [Fact]
        public void MainStartedFirstStillEndsInTheViewerLicence()
        {
            Load(MellaRix.Player.Scenes.Main);

            LicenseContainer licence = LicenseModuleManager.Instance.CurentLicense;
            Assert.Equal(LicenseType.Viewer, licence.Licens);
            Assert.Empty(licence.Moduls);
            Assert.Equal(new[] { FileFormat.FormatID.XVR }, licence.FileFormats);
            Assert.Equal(LicenseType.Viewer, UserPermissions.CurrentLicense);
        }
    }
}
