using System;
using System.IO;
using System.Linq;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Header;
using CAD2VR.UnityExport;
using Xunit;

namespace MellaRix.Tests.Import
{
    /// <summary>Files the import refuses: each failure is reported through OnImportFailed and leaves no model in the scene.</summary>
    public class ImportErrorTests : ImportHost
    {
        private static void AssertNoModel()
        {
            var root = UnityObjectManager.Instance.SceneRoot;
            Assert.True(root == null || Meshes(root.transform).Length == 0);
        }

        [Fact]
        public void TheFreeLicenceRefusesObjWithItsMessage()
        {
            string obj = Write("part.obj", "v 0 0 0\nv 1 0 0\nv 1 1 0\nf 1 2 3\n");

            Exception error = OpenFails(obj);

            Assert.Equal("File format not supported by the license: " + obj, error.Message);
            AssertNoModel();
        }

        /// <summary>The product's own format, under the free licence: not there, empty, no scene after the header, a newer version.</summary>
        [Theory]
        [InlineData("missing", typeof(FileNotFoundException))]
        [InlineData("empty", typeof(InvalidCCFileHeaderException))]
        [InlineData("garbage", null)]
        [InlineData("version 9", typeof(NotSupportedException))]
        public void RefusesABadXvrFile(string kind, Type expected)
        {
            string path = Path.Combine(Dir, "scene.xvr");
            byte[] header = new CCFileHeader { Signature = "CC", Version = kind == "version 9" ? (ushort)9 : FileVersionInfo.CurrentVersion }.GetBytes();
            if (kind == "empty") File.WriteAllBytes(path, new byte[0]);
            if (kind == "garbage") File.WriteAllBytes(path, header.Concat(new byte[] { 0xFF, 0xFF, 0xFF, 0x07, 0x01 }).ToArray());
            if (kind == "version 9") File.WriteAllBytes(path, header);

            Exception error = OpenFails(path);

            if (expected != null) Assert.IsType(expected, error);
            AssertNoModel();
        }

        /// <summary>Mesh formats behind the licence check: an unreadable file fails instead of loading.</summary>
        [Theory]
        [InlineData("part.fbx", FileFormat.FormatID.FBX, "this is no FBX")]
        [InlineData("part.gltf", FileFormat.FormatID.glTF, "{ not json")]
        [InlineData("part.step", FileFormat.FormatID.STEP, "ISO-10303-21;")]
        public void RefusesAMalformedModel(string name, FileFormat.FormatID format, string content)
        {
            GrantFormats(FileFormat.FormatID.XVR, format);

            OpenFails(Write(name, content));

            AssertNoModel();
        }
    }
}
