/*
 * Applies and reverts one scale change on a single component, identified by ID, as a serializable
 * command. Execute stores the new transform as the component's custom transformation, sets its
 * local position, rotation and scale, and then updates its original transformation through
 * ComponentUtility. Undo first restores that original from Origin, then applies OriginalTransforms
 * the same way, and clears the custom mark if the object is back in its original position. Both
 * return false when the ID lookup fails.
 */
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Ergonomics;
using MellaRix.Transformations;
using ProtoBuf;
using UnityEngine;
using UnityEngine.Assertions;

namespace MellaRix.Tools
{
    [ProtoContract]
    public class ScalingCommand : Command
    {
        /// <summary>
        /// ID of the single scaled component, resolved through UnityObjectManager. Numbers 1 to 4
        /// are the protobuf field numbers and must stay stable for saved commands.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public int MovedObjects { get; set; }
        
        [ProtoMember(2, OverwriteList = true)]
        public TransformContainer OriginalTransforms { get; set; }
        
        [ProtoMember(3, OverwriteList = true)]
        public TransformContainer NewTransforms { get; set; }
        
        /// <summary>
        /// Original transformation of the component before scaling; Undo restores it before
        /// applying OriginalTransforms.
        /// </summary>
        [ProtoMember(4, OverwriteList = true)]
        public InternalTransformation Origin { get; set; }

        public ScalingCommand()
        {
        }

        public ScalingCommand(int movedObjects, TransformContainer originalTransforms, TransformContainer newTransforms, InternalTransformation origin)
        {
            MovedObjects = movedObjects;
            OriginalTransforms = originalTransforms;
            NewTransforms = newTransforms;
            Origin = origin;
        }

        public override bool Execute()
        {
            if (!Singleton<UnityObjectManager>.Instance.TryGetByID(MovedObjects, out ComponentScript movedObject))
                return false;

            // Stores the target as custom transformation first; if this fails, the Unity transform
            // is left untouched.
            if (!SaveTransformation(movedObject, NewTransforms))
                return false;

            movedObject.transform.localPosition = NewTransforms.position;
            movedObject.transform.localRotation = NewTransforms.rotation;
            movedObject.transform.localScale = NewTransforms.scale;
            // Updates the component's stored original transformation after scaling; Undo reverses
            // this with Origin.
            Singleton<ComponentUtility>.Instance.SetOriginalTransformation(movedObject);

            return true;
        }

        public override bool Undo()
        {
            if (!Singleton<UnityObjectManager>.Instance.TryGetByID(MovedObjects, out ComponentScript movedObject))
                return false;
            
            // Restores the pre-scale original first, so the IsInOriginalPosition check below
            // compares against it.
            Singleton<ComponentUtility>.Instance.ResetOriginalTransformation(movedObject, Origin.GetPosition(), Origin.GetRotation(), Origin.GetScale());
            
            if (!SaveTransformation(movedObject, OriginalTransforms))
                return false;

            var selected = movedObject;
            movedObject.transform.localPosition = OriginalTransforms.position;
            movedObject.transform.localRotation = OriginalTransforms.rotation;
            movedObject.transform.localScale = OriginalTransforms.scale;
            // If undoing puts the object back at its original place, it no longer carries a custom
            // transformation.
            if (selected.IsInOriginalPosition())
            {
                selected.RemoveCustomTransformation();
            }
            
            return true;
        }

        /// <summary>
        /// Search for the transformation of the component script and save it as custom transformation
        /// </summary>
        /// <param name="movedObject"></param>
        /// <param name="transformation"></param>
        /// <returns>true if moved object is not null else false</returns>
        private bool SaveTransformation(ComponentScript movedObject, TransformContainer transformation)
        {
            if (movedObject == null)
                return false;

            // Unpacks the container into arrays: position x, y, z; rotation quaternion x, y, z, w;
            // scale x, y, z.
            movedObject.SetTransformation(
                new[] {transformation.position.x, transformation.position.y, transformation.position.z},
                new[] {transformation.rotation.x, transformation.rotation.y, transformation.rotation.z, transformation.rotation.w},
                new[] {transformation.scale.x, transformation.scale.y, transformation.scale.z});

            return true;
        }

        public override string ToString()
        {
            return base.ToString() + "Scaling ID " + MovedObjects + " object";
        }
    }
}
