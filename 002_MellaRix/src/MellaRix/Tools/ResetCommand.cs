/*
 * Resets the selected objects and their whole child hierarchies to their default state as an
 * undoable, protobuf-serialized command. Colours are reset through ColorCommandBehavior, hidden
 * components are shown again, and custom transformations on non-assembly components are set back
 * to their original local transform. Execute walks each target's ComponentScripts, resets them on
 * the spot and records what it changed per component in a dictionary. Undo walks the same
 * hierarchies and replays those records through ShowHideCommand and MovementCommand, so it relies
 * on the dictionary filled by the preceding Execute.
 */
using System.Collections.Generic;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Commands;
using MellaRix.Ergonomics;
using MellaRix.Transformations;
using ProtoBuf;
using UnityEngine;
using UnityEngine.Assertions;

namespace MellaRix.Tools
{
    [ProtoContract]
    public class ResetCommand : Command
    {
        /// <summary>
        /// Assembly IDs of the selected objects; OverwriteList makes deserialization replace the
        /// list instead of appending to it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public List<int> Targets { get; set; }

        /// <summary>
        /// Per-component record of what the reset undid: IsActive false means the component was
        /// hidden, and HasTransformation true means Transform holds the local transform before the
        /// reset and OriginalTransform the one it was reset to.
        /// </summary>
        protected struct ComponentChanges
        {
            public bool IsActive;
            public TransformContainer Transform;
            public TransformContainer OriginalTransform;
            public bool HasTransformation;
        }

        private List<InternalTransformation> _intTrans;
        private ComponentScript[] _componentsScripts;
        private InternalTransformation _intOrigTrans;
        private bool _hasAnnotation;
        private ColorCommandBehavior _colorCommandBehavior;
        /// <summary>
        /// Filled by Execute and read by Undo; keyed by component, so each component is recorded at
        /// most once.
        /// </summary>
        private Dictionary<ComponentScript, ComponentChanges> _componentChanges;

        public ResetCommand()
        {
            _colorCommandBehavior = new ColorCommandBehavior();
        }

        public ResetCommand(List<int> selectedObjects)
        {
            _colorCommandBehavior = new ColorCommandBehavior();
            Targets = selectedObjects;
        }

        public override bool Execute()
        {
            if (Targets.Count == 0)
            {
                return false;
            }

            // Both collections are recreated on every Execute, so records from an earlier run are
            // discarded.
            _componentChanges = new Dictionary<ComponentScript, ComponentChanges>();
            _intTrans = new List<InternalTransformation>();
            bool colorChanged = _colorCommandBehavior.SetOriginalColor(Targets);
            _hasAnnotation = HasComponentChanges(Targets);
            
            // Succeeds if either colours or component state changed; with nothing to reset, the
            // command reports false.
            return _hasAnnotation || colorChanged;
        }

        /// <summary>
        /// Search for all the changes done of the ComponentScript and save the changes in a list
        /// </summary>
        /// <param name="selectedObjects"></param>
        /// <returns>true, if the component is changed</returns>
        private bool HasComponentChanges(List<int> selectedObjects)
        {
            bool changed = false;
            foreach (int id in selectedObjects)
            {
                Transform selected = Singleton<UnityObjectManager>.Instance.GetByID(id);
                if (selected == null)
                {
                    continue;
                }

                ComponentScript detectedComponentScript = selected.GetComponentScript();

                // The true argument includes inactive children, which is needed because hidden
                // components may be inactive GameObjects.
                _componentsScripts = detectedComponentScript.GetComponentsInChildren<ComponentScript>(true);

                // The flag accumulates across targets, so one changed hierarchy is enough for a
                // true result.
                if (SetComponentChanges(_componentsScripts))
                {
                    changed = true;
                }
            }

            return changed;
        }

        /// <summary>
        /// search for all changes in the componentScript list and collect it in a dictionary if changes are found
        /// and set the changes back.
        /// </summary>
        /// <param name="componentsScripts"></param>
        /// <returns>true, if there are changes, else return false</returns>
        private bool SetComponentChanges(ComponentScript[] componentsScripts)
        {
            bool changed = false;
            // set the changes back to default of the whole component
            foreach (ComponentScript componentScript in componentsScripts)
            {
                if (!componentScript.GetEnabled() || componentScript.HasCustomTransformation())
                {
                    changed = true;
                    // Starts as "visible, not moved"; ResetToolBarTools overwrites fields for each
                    // kind of change it resets. Example: a hidden but unmoved part ends with
                    // IsActive false and HasTransformation false.
                    var changes = new ComponentChanges {HasTransformation = false, IsActive = true};
                    changes = ResetToolBarTools(componentScript, changes);
                    // When target hierarchies overlap, a component is visited more than once; only
                    // the first record is kept.
                    if (!_componentChanges.ContainsKey(componentScript))
                    {
                        _componentChanges.Add(componentScript, changes);
                    }
                }
            }

            return changed;
        }

        /// <summary>
        /// Restore the original Color of the object and create change actions if the component is changed (hide component)
        /// or a different transformation has been used
        /// </summary>
        /// <returns>false, if there are no targets, else true</returns>
        public override bool Undo()
        {
            if (Targets.Count == 0)
                return false;
            
           // Colour handling runs before the hierarchy walk and uses the same target list.
           _colorCommandBehavior.SetComponentChanges(Targets);
           foreach (int id in Targets)
           {
               Transform selected = Singleton<UnityObjectManager>.Instance.GetByID(id);
               if (selected == null)
               {
                   continue;
               }
               ComponentScript detectedComponentScript = selected.GetComponentScript();
               _componentsScripts = detectedComponentScript.GetComponentsInChildren<ComponentScript>(true);

               foreach (ComponentScript componentScript in _componentsScripts)
               {
                   // Only components recorded by Execute are replayed; all others are left as they
                   // are.
                   if (_componentChanges.ContainsKey(componentScript))
                   {
                       var changes = _componentChanges[componentScript];
                       // Single-element lists because ShowHideCommand and MovementCommand take
                       // lists of IDs and transforms.
                       List<int> target = new List<int>();
                       var originals = new List<TransformContainer>();
                       var transforms = new List<TransformContainer>();
                       target.Add(componentScript.AssemblyID);
                       transforms.Add(changes.Transform);
                       originals.Add(changes.OriginalTransform);
                       ExecuteComponentChanges(changes, componentScript, target, originals, transforms);
                   }
               }
           }
           return true;
        }

        private void ExecuteComponentChanges(ComponentChanges changes, ComponentScript componentScript, List<int> target, List<TransformContainer> originals, List<TransformContainer> transforms)
        {
            // IsActive false means Execute made a hidden component visible, so it is hidden again
            // here.
            if (!changes.IsActive)
            {
                new ShowHideCommand(target, false).Execute();
            }

            // AssemblyTreeScript components were never moved by the reset, so they are excluded
            // here as well.
            if (changes.HasTransformation && !(componentScript is AssemblyTreeScript))
            {
                new MovementCommand(target, originals, transforms).Execute();
            }
        }

        /// <summary>
        /// The struct is passed by value, so each helper returns an updated copy that must be
        /// reassigned.
        /// </summary>
        private ComponentChanges ResetToolBarTools(ComponentScript componentScript, ComponentChanges changes)
        {
            if (!componentScript.GetEnabled())
            {
                changes = ResetShowHideTool(componentScript, changes);
            }

            if (componentScript.HasCustomTransformation())
            {
                changes = ResetMovevementTransformation(componentScript, changes);
            }

            return changes;
        }
        /// <summary>
        /// set the original transformation and reset the custom transformation of the component
        /// </summary>
        /// <param name="componentScript"></param>
        /// <param name="changes"></param>
        /// <returns></returns>
        private ComponentChanges ResetMovevementTransformation(ComponentScript componentScript, ComponentChanges changes)
        {
            _intTrans.Add(componentScript.GetTransformation());

            // AssemblyTreeScript components keep their custom transformation and position;
            // HasTransformation stays false for them.
            if (!(componentScript is AssemblyTreeScript))
            {
                changes.HasTransformation = true;
                var origTransInt = componentScript.GetOriginalTransformation();

                var pos = origTransInt.GetPosition();
                var rot = origTransInt.GetRotation();
                var scale = origTransInt.GetScale();
                
                changes.OriginalTransform = new TransformContainer(pos, rot, scale);
                // Captured before the local values are overwritten so Undo can move back;
                // Space.Self matches the local assignments below.
                changes.Transform = componentScript.transform.ToTransformContainer(Space.Self);

                componentScript.transform.localPosition = pos;
                componentScript.transform.localRotation = rot;
                componentScript.transform.localScale = scale;
                // Clears the custom mark so the component counts as unmodified after the reset.
                componentScript.RemoveCustomTransformation();
            }
            return changes;
        }

        /// <summary>
        /// set the component script visible back
        /// </summary>
        /// <param name="componentScript"></param>
        /// <param name="changes"></param>
        /// <returns></returns>
        private ComponentChanges ResetShowHideTool(ComponentScript componentScript, ComponentChanges changes)
        {
            componentScript.gameObject.SetActive(true);
            componentScript.SetEnabled(true);
            // Records that the component was hidden before the reset; Undo uses this to hide it
            // again.
            changes.IsActive = false;
            return changes;
        }

        public override string ToString()
        {
            return base.ToString() + "Resetting " + Targets.Count + " object(s)";
        }
    }
}
