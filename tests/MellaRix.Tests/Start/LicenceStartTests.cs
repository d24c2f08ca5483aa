using System.Collections.Generic;
using MellaRix.Licensing;
using Xunit;

namespace MellaRix.Tests.Start
{
    public class LicenceStartTests : AppHost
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
            Assert.Equal(LicenseType.Viewer, licenseManager.GetActiveLicense(licenseManager.IsTeldevelLicense));
            Assert.Equal(new[] { FileFormat.FormatID.XVR }, licenseManager.GetSupportedFileFormats(licenseManager.IsTeldevelLicense));
        }
    }
}
