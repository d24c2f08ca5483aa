using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Transformations;
using System.Collections.Generic;
using CAD2VR.UnityExport;
using ProtoBuf;
using UnityEngine;

namespace MellaRix.Commands
{
    /// <summary>
    /// Class that represents the move command made by the visualization and control tool.
    /// </summary>
    [ProtoContract]
    public class MovementCommand : Command
    {
        /// <summary>
        /// OverwriteList replaces the list instead of appending, so a deserialized command does not
        /// double its entries.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public List<int> MovedObjects { get; set; }
        [ProtoMember(2, OverwriteList = true)]
        public List<TransformContainer> OriginalTransforms { get; set; }
        [ProtoMember(3, OverwriteList = true)]
        public List<TransformContainer> NewTransforms { get; set; }

        /// <summary>
        /// need Parameterless constructor for deserialization
        /// </summary>
        public MovementCommand() : base()
        {

        }

        /// <summary>
        /// MovingCommand constructor.
        /// </summary>
        /// <param name="movedObjects">Object that has been moved.</param>
        /// <param name="originalTransforms">The original transformation af the object that has been moved.</param>
        /// <param name="newTransforms">The new transformation of the object that has been moved.</param>
        public MovementCommand(List<int> movedObjects, List<TransformContainer> originalTransforms, List<TransformContainer> newTransforms)
        {
            MovedObjects = movedObjects;
            OriginalTransforms = originalTransforms;
            NewTransforms = newTransforms;
        }

        /// <summary>
        /// Executes the Moving Command.
        /// </summary>
        /// <returns>True if execution of the Moving Command was sucessful, otherwise false.</returns>
        public override bool Execute()
        {
            // MovedObjects, NewTransforms and OriginalTransforms must be parallel lists of the
            // same length. An ID that is not found is skipped, and the method still returns true.
            for (int i = 0; i < MovedObjects.Count; i++)
            {
                if (UnityObjectManager.Instance.TryGetByID(MovedObjects[i], out ComponentScript movedObject))
                {
                    if (SaveTransformation(movedObject, NewTransforms[i]))
                    {
                        // Values are local, relative to the parent, matching the transforms stored
                        // in the command.
                        movedObject.transform.localPosition = NewTransforms[i].position;
                        movedObject.transform.localRotation = NewTransforms[i].rotation;
                        movedObject.transform.localScale = NewTransforms[i].scale;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Undoes the Moving Command.
        /// </summary>
        /// <returns>True if undoing of Moving Command was successful, otherwise false.</returns>
        public override bool Undo()
        {
            for (int i = 0; i < MovedObjects.Count; i++)
            {
                if (UnityObjectManager.Instance.TryGetByID(MovedObjects[i], out ComponentScript movedObject))
                {
                    if (SaveTransformation(movedObject, OriginalTransforms[i]))
                    {
                        var comp = movedObject;
                        // set the transforms in work first, so other invokations of isInOriginalPosition() don't get into deadlock
                        movedObject.transform.localPosition = OriginalTransforms[i].position;
                        movedObject.transform.localRotation = OriginalTransforms[i].rotation;
                        movedObject.transform.localScale = OriginalTransforms[i].scale;

                        // see if the custom transformation can be removed after restoring the original states
                        if (comp.IsInOriginalPosition())
                        {
                            // The custom transformation is dropped only when the undone pose
                            // equals the original, so other changes that are still in place
                            // survive.
                            comp.RemoveCustomTransformation();
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Stores the transformation in the movedObject.
        /// </summary>
        /// <param name="transformation">Transformation to be stored in the movedObject.</param>
        /// <returns>True if the transformation could be saved, otherwise false.</returns>
        private bool SaveTransformation(ComponentScript movedObject, TransformContainer transformation)
        {
            if(movedObject == null)
            {
                return false;
            }
            // The rotation is passed in x, y, z, w order.
            movedObject.SetTransformation(new float[3] { transformation.position.x, transformation.position.y, transformation.position.z },
                new float[4] { transformation.rotation.x, transformation.rotation.y, transformation.rotation.z, transformation.rotation.w },
                new float[3] { transformation.scale.x, transformation.scale.y, transformation.scale.z });
            return true;
        }

        /// <summary>
        /// Returns the String representation of the MovingCommand.
        /// </summary>
        /// <returns>The String representation of the MovingCommand.</returns>
        public override string ToString()
        {
            return $"{base.ToString()}Moving {MovedObjects.Count} object(s)";
        }
    }
}
