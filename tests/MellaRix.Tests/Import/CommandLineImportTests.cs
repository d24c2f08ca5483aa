using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using MellaRix.Configuration;
using MellaRix.UI;
using Photon.Pun;
using Xunit;

namespace MellaRix.Tests.Import
{
    /// <summary>
    /// CommandLineManager reads System.System.Environment.GetCommandLineArgs(), which a test process can't be started with:
    /// the test sets the runtime's command line (Environment's private s_commandLineArgs, by reflection) to what
    /// the player would receive, then calls CheckForCommandLineImport, as MainMenuManager.Start does. OBJ is not
    /// granted by the free licence: these tests begin behind the licence check.
    /// </summary>
    public class CommandLineImportTests : ImportHost
    {
        private readonly string[] _realArgs = System.Environment.GetCommandLineArgs();

        public CommandLineImportTests() : base(() =>
        {
            // The company-server setting (Coop.Network.Server) names the Photon stand-in's in-process server; the
            // app reads it once, when ServerSettingsManager starts with the main scene, so it is set before the load.
            ConfigManager.Instance.Coop.Network.Server = "127.0.0.1";
            // The user prefab that PhotonNetwork.Instantiate spawns in a room.
            UserPrefab.Register();
        })
        {
            // The user prefab that the main scene's NetworkManager holds (inspector-wired), instantiated on joining a room.
            UserPrefab.Wire();
        }

        private static void SetCommandLine(params string[] args) =>
            typeof(System.Environment).GetField("s_commandLineArgs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, args);

        private const string Quad = "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nf 1 2 3\nf 1 3 4\n";

        [Fact]
        public void LoadsTheModelPathsOfTheCommandLineOffline()
        {
            GrantFormats(FileFormat.FormatID.XVR, FileFormat.FormatID.OBJ);
            string obj = Write("part.obj", Quad);
            SetCommandLine("MellaRix", obj);

            var (scene, error) = Run(() => Assert.True(CommandLineManager.Instance.CheckForCommandLineImport()));

            Assert.Null(error);
            Assert.True(PhotonNetwork.OfflineMode);
            Assert.Equal("part.obj", Find(SceneRoot, "part").parent.name);
        }

        [Fact]
        public void UnpacksASingleZipAndLoadsItsTopLevelObjFiles()
        {
            GrantFormats(FileFormat.FormatID.XVR, FileFormat.FormatID.OBJ);
            string zip = Path.Combine(Dir, "bundle.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                foreach (string name in new[] { "left.obj", "right.obj", "notes.txt", "sub/deep.obj" })
                {
                    using var writer = new StreamWriter(archive.CreateEntry(name).Open());
                    writer.Write(name.EndsWith(".obj") ? Quad : "text");
                }
            }
            SetCommandLine("MellaRix", zip);

            var (scene, error) = Run(() => Assert.True(CommandLineManager.Instance.CheckForCommandLineImport()));

            Assert.Null(error);
            var loaded = SceneRoot.GetComponentsInChildren<UnityEngine.Transform>(true).Select(t => t.name).ToList();
            Assert.Contains("left", loaded);
            Assert.Contains("right", loaded);
            Assert.DoesNotContain("deep", loaded);
            Assert.Equal(2, Meshes(SceneRoot).Length);
        }

        [Fact]
        public void UnpacksASingleZipAndLoadsItsTopLevelObjFilesInAHostedRoom()
        {
            GrantFormats(FileFormat.FormatID.XVR, FileFormat.FormatID.OBJ);
            string zip = Path.Combine(Dir, "bundle.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                foreach (string name in new[] { "left.obj", "right.obj" })
                {
                    using var writer = new StreamWriter(archive.CreateEntry(name).Open());
                    writer.Write(Quad);
                }
            }
            SetCommandLine("MellaRix", "-coop", zip);

            var (scene, error) = Run(() => Assert.True(CommandLineManager.Instance.CheckForCommandLineImport()));

            Assert.Null(error);
            Assert.True(PhotonNetwork.InRoom);
            Assert.False(PhotonNetwork.OfflineMode);
            var loaded = SceneRoot.GetComponentsInChildren<UnityEngine.Transform>(true).Select(t => t.name).ToList();
            Assert.Contains("left", loaded);
            Assert.Contains("right", loaded);
        }

        [Fact]
        public void IgnoresACommandLineWithoutModels()
        {
            SetCommandLine("MellaRix", Write("readme.txt", "x"));

            Assert.False(CommandLineManager.Instance.CheckForCommandLineImport());
        }

        [Fact]
        public void IgnoresAZipThatCannotBeUnpacked()
        {
            SetCommandLine("MellaRix", Write("bundle.zip", "not a zip"));

            Assert.False(CommandLineManager.Instance.CheckForCommandLineImport());
        }

        public override void Dispose()
        {
            SetCommandLine(_realArgs);
            ConfigManager.Instance.Coop.Network.Server = "";
            string unpacked = Path.Combine(IOUtility.CADDirectory, "bundle");
            if (Directory.Exists(unpacked)) Directory.Delete(unpacked, true);
            base.Dispose();
        }
    }
}
