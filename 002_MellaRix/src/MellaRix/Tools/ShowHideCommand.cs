/*
 * Undoable, protobuf-serializable command that shows or hides scene objects by ID. It sets both
 * the GameObject's active state and the component script's enabled flag. The constructor records
 * each target's current activeSelf, so Undo can restore every object to its own earlier state.
 */
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Tools.Graspable;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MellaRix.Tools {
    [ProtoContract]
    public class ShowHideCommand : Command {
        /// <summary>
        /// OverwriteList makes deserialization replace the list instead of appending to an existing
        /// one.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public List<int> Targets { get; set; }

        [ProtoMember(2)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Indexed in step with Targets; a target not found at construction keeps false. For
        /// Targets [5, 9] where 9 is missing and 5 was active, this is [true, false], and Undo
        /// skips 9 as well.
        /// </summary>
        [ProtoMember(3)]
        public bool[] InitEnabled { get; set; }

        /// <summary>
        /// Parameterless constructor for building the command when it is deserialized.
        /// </summary>
        public ShowHideCommand() { }

        public ShowHideCommand(List<int> targets, bool enabled) {
            Targets = targets;
            Enabled = enabled;
            InitEnabled = new bool[Targets.Count];
            for (int i = 0; i < Targets.Count(); i++) {
                var temp = UnityObjectManager.Instance.GetByID(Targets[i]);
                if (temp == null)
                    continue;
                var script = temp.GetComponentScript();
                InitEnabled[i] = script.gameObject.activeSelf;
            }
        }

        public override bool Execute() {
            foreach (var target in Targets) {
                var temp = UnityObjectManager.Instance.GetByID(target);
                if (temp == null)
                    continue;
                var script = temp.GetComponentScript();
                // A graspable object is deselected before it is hidden, so it does not stay
                // selected while inactive.
                if (!Enabled && GraspableManager.Instance.IsGraspable(script)) {
                    GraspableManager.Instance.DeselectGraspableObject(script);
                }
                script.gameObject.SetActive(Enabled);
                script.SetEnabled(Enabled);
            }
            return true;
        }

        public override bool Undo() {
            for (int i = 0; i < Targets.Count(); i++) {
                var temp = UnityObjectManager.Instance.GetByID(Targets[i]);
                if (temp == null)
                    continue;
                var script = temp.GetComponentScript();
                script.gameObject.SetActive(InitEnabled[i]);
                script.SetEnabled(InitEnabled[i]);
            }
            return true;
        }

        public override string ToString() {
            return $"{base.ToString()}Setting  {Targets.Count()} object(s) to {(Enabled ? "active" : "inactive")} state.";
        }
    }
}
