using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Tools;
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
    }
}
