/*
 * A protobuf-serializable, undoable command that resets the color annotations of the selected
 * components. Both directions are delegated to one ColorCommandBehavior, whose cache links Execute
 * to Undo.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

namespace MellaRix.Tools
{
    [ProtoContract]
    public class ResetColorCommand : Command
    {
        [ProtoMember(1)]
        public List<int> SelectedObjectsID { get; set; }
        
        private ColorCommandBehavior _colorCommandBehavior;
            
        /// <summary>
        /// Both constructors create the behavior, so the command is usable whichever constructor
        /// builds it.
        /// </summary>
        public ResetColorCommand()
        {
            _colorCommandBehavior = new ColorCommandBehavior();
        }
        
        public ResetColorCommand(List<int> selectedObjectsID)
        {
            _colorCommandBehavior=new ColorCommandBehavior();
            SelectedObjectsID = selectedObjectsID;
        }
        
        public override bool Execute()
        {
            // Returns false when no annotation was found under the selection.
            return _colorCommandBehavior.SetOriginalColor(SelectedObjectsID);
        }

        public override bool Undo()
        {
            // Replays the cache filled by this instance's Execute, so Undo must follow Execute on
            // the same object.
            return _colorCommandBehavior.SetComponentChanges(SelectedObjectsID);
        }
    }
}
