/*
 * Re-applies four per-component settings held on a ComponentScript after import: transform, color
 * annotation, visibility and graspability. Each setting except graspability goes through a command
 * object for that one component's AssemblyID, and graspability is set on the GraspableManager
 * singleton. ApplyUserChanges runs the four steps in that fixed order.
 */
using CAD2VR.UnityExport.ObjectScripts;
using System.Collections.Generic;
using MellaRix.Transformations;
using MellaRix.Tools;
using MellaRix.Commands;
using CAD2VR.UnityExport;
using MellaRix.Networking;
using UnityEngine;
using MellaRix.Tools.Graspable;

namespace MellaRix.PostImport
{
    /// <summary>
    /// During import, the user can modify the position, color, visibility and grabability of an component.
    /// After import the changes will be automatically applied to the assembly. 
    /// </summary>
    public class UserChangeApplier
    {
        public void ApplyUserChanges(ComponentScript component)
        {
            ApplyTransform(component);           
            ApplyColor(component);
            ApplyVisibility(component);
            ApplyGraspable(component);
        }

        public void ApplyTransform(ComponentScript component)
        {
            // Components without a custom transformation are skipped, so their scene transform
            // stays as it is.
            if (!component.HasCustomTransformation())
                return;

            var trans = component.GetTransformation();
            MellaRix.Transformations.TransformContainer
                newTransformation = new MellaRix.Transformations.TransformContainer(
                    trans.GetPosition(),
                    trans.GetRotation(),
                    trans.GetScale()
                );

            // The three lists run parallel by index: one ID, a default TransformContainer as the
            // prior transform, and the stored transform as the target.
            new MovementCommand(
                new List<int>() { component.AssemblyID },
                new List<MellaRix.Transformations.TransformContainer>() { default(TransformContainer) },
                new List<MellaRix.Transformations.TransformContainer>() { newTransformation }).Execute();
        }

        public void ApplyColor(ComponentScript component)
        {
            // Runs only when a color annotation exists. The second output of ConvertColor is
            // discarded.
            if (!component.HasColorAnnotation())
                return;

            Color c = UnityConverter.ConvertColor(component.GetColorAnnotation(), out _);

            new ColorAnnotationCommand(new List<int>() { component.AssemblyID }, c, true).Execute();
        }

        public void ApplyVisibility(ComponentScript component)
        {
            // Runs for every component with no guard, so the command is issued even when
            // GetEnabled reports the state already shown.
            new ShowHideCommand(new List<int>() { component.AssemblyID }, component.GetEnabled()).Execute();
        }

        public void ApplyGraspable(ComponentScript component)
        {
            Singleton<GraspableManager>.Instance.SetGraspable(component, component.GetGraspable());
        }
    }
}
