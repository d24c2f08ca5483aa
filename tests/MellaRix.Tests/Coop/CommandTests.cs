using System.Collections.Generic;
using System.Linq;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Import;
using MellaRix.Networking;
using MellaRix.Networking.NetworkFile;
using MellaRix.Tools;
using MellaRix.UI;
using Photon.Pun;
using Photon.Pun.StandIn;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Coop
{
    public class CommandTests : CoopHost
    {
        /// <summary>The main scene with the PhotonViews that the synchronization's objects hold beside their managers.</summary>
        public CommandTests() : base(wireScene: () =>
        {
            Object.FindObjectOfType<NetworkSynchronization>().gameObject.AddComponent<PhotonView>();
            Object.FindObjectOfType<SceneTransformSynchronization>().gameObject.AddComponent<PhotonView>();
        })
        {
        }

        /// <summary>A part of a loaded model as the import leaves it: a component registered under its assembly id.</summary>
        private static GameObject Part(int assemblyId)
        {
            var part = new GameObject("Part " + assemblyId);
            part.AddComponent<ComponentScript>();
            UnityObjectManager.Instance.AddComponent(assemblyId, part.transform);
            return part;
        }

        [Fact]
        public void ACommandInARoomIsAppliedAndItsUndoComesBackThroughTheServer()
        {
            GameObject part = Part(7);
            StartOffline();
            Host("ABCDE");

            ICommandManager.Instance.ExecuteCommand(new ShowHideCommand(new List<int> { 7 }, false));
            Assert.False(part.activeSelf);

            ICommandManager.Instance.Undo();
            Assert.False(part.activeSelf); // sent AllViaServer: applied when the server hands it back
            Frames(2);
            Assert.True(part.activeSelf);
            Assert.Single(ICommandManager.Instance.RedoStack);
        }

        /// <summary>
        /// A late joiner asks the master for the scene (NetworkSynchronization.RequestSynchronization, as its app does
        /// once its model is loaded). The host has a model loaded (an .xvr opened, its assembly tree built), with a
        /// command history that holds an undone command. Its answer reaches the joiner: the scene's placement and the
        /// history with its undone command.
        /// </summary>
        [Fact]
        public void ALateJoinersRequestIsAnsweredWithTheSceneAndTheHistoryWithItsUndoneCommands()
        {
            StartOffline();
            Host("ABCDE");
            string path = XvrFile.Write(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "coop-" + System.Guid.NewGuid().ToString("N") + ".xvr"));
            bool imported = false;
            ModelImportBase.Instance.OnImportSucceed = (System.Action<ISceneScript>)(_ => imported = true) + ModelImportBase.Instance.OnImportSucceed;
            FileManager.Instance.StartLoadProcess(new List<string> { path });
            UntilThreads(() => imported);
            System.IO.File.Delete(path);
            // AssemblyTreeActivation builds the tree on import (its Awake needs the tree panel, scene content not written),
            // into the tree view that the scene wires.
            AssemblyTreeDesktop.Instance.treeView = new GameObject("TreeView").AddComponent<CCAssemblyTreeView>();
            AssemblyTreeDesktop.Instance.StartCoroutine(AssemblyTreeDesktop.Instance.CreateAssemblyTree(UnityObjectManager.Instance.SceneRoot.Assemblies.ToArray()));
            Until(() => AssemblyTreeDesktop.Instance.IsReady);
            int frame = IdOf("Frame"), plate = IdOf("Plate");
            ICommandManager.Instance.ExecuteCommand(new ShowHideCommand(new List<int> { frame }, false));
            ICommandManager.Instance.ExecuteCommand(new ShowHideCommand(new List<int> { plate }, false));
            ICommandManager.Instance.Undo();
            Frames(2);
            Photon.Realtime.Player joiner = Join("Joiner");

            Server.Rpc(joiner, NetworkSynchronization.Instance.GetComponent<PhotonView>(), "RequestSynchronization", joiner.ActorNumber);
            Frames(2);

            var received = Server.Received(joiner);
            Assert.NotEmpty((byte[])Assert.Single(received, r => r.Method == "LocalSceneSynchronization").Args[0]);
            var history = Assert.Single(received, r => r.Method == "LocalCommandManagerSynchronization");
            Command[] commands = NetworkUtility.Deserialize<Command[]>((byte[])history.Args[0]);
            Assert.Equal(new[] { new[] { frame }, new[] { plate } }, commands.Select(c => ((ShowHideCommand)c).Targets.ToArray()));
            Assert.Equal(1, (int)history.Args[1]); // the undone command is handed on as one to undo
        }

        /// <summary>
        /// The joiner's side of the late join: the history that the host hands on is applied as the host left it, its
        /// undone command undone again and kept for redo.
        /// </summary>
        [Fact]
        public void AJoinerAppliesTheHistoryThatTheHostHandsOn()
        {
            GameObject kept = Part(7), undone = Part(8);
            StartOffline();
            Photon.Realtime.Player host = JoinSessionOf("HOSTS", "Host");
            byte[] history = NetworkUtility.Serialize(new List<Command>
            {
                new ShowHideCommand(new List<int> { 7 }, false), new ShowHideCommand(new List<int> { 8 }, false),
            });

            Server.Rpc(host, ICommandManager.Instance.GetComponent<PhotonView>(), "LocalCommandManagerSynchronization", history, 1);
            Frames(2);

            Assert.False(kept.activeSelf);
            Assert.True(undone.activeSelf);
            Assert.Equal(new[] { 8 }, Assert.IsType<ShowHideCommand>(Assert.Single(ICommandManager.Instance.RedoStack)).Targets);
        }

        private static int IdOf(string name) =>
            UnityObjectManager.Instance.SceneRoot.GetComponentsInChildren<ComponentScript>(true).First(c => c.name == name).AssemblyID;
    }
}
