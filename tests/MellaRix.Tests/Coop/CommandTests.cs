using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Networking;
using MellaRix.Tools;
using MellaRix.UI;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Coop
{
    public class CommandTests : CoopHost
    {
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

        [Fact]
        public void TheLateJoinSyncHandsOnTheHistoryWithItsUndoneCommands()
        {
            GameObject kept = Part(7), undone = Part(8);
            StartOffline();
            Host("ABCDE");
            ICommandManager.Instance.ExecuteCommand(new ShowHideCommand(new List<int> { 7 }, false));
            ICommandManager.Instance.ExecuteCommand(new ShowHideCommand(new List<int> { 8 }, false));
            ICommandManager.Instance.Undo();
            Frames(2);
            // The joiner as NetworkUserManager knows it; this process holds one client, so the joiner's player is
            // this client and the history comes back to this CommandManager, which applies it as a joiner does.
            int joiner = PhotonNetwork.LocalPlayer.ActorNumber;
            NetworkUserManager.Instance.RegisterNetworkUser(joiner, new NetworkUser(joiner, "Joiner", PhotonNetwork.LocalPlayer));
            undone.SetActive(false); // state that only the history's undo sets right

            ICommandManager.Instance.Synchronize(joiner);

            Assert.False(kept.activeSelf);
            Assert.True(undone.activeSelf);
            var redo = Assert.IsType<ShowHideCommand>(Assert.Single(ICommandManager.Instance.RedoStack));
            Assert.Equal(new[] { 8 }, redo.Targets);
        }
    }
}
