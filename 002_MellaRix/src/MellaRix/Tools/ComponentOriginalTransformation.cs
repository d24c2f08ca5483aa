/*
 * Writes a component's Unity local transform, or a given pose, back into its data-model record in
 * the model's convention. Both methods convert the same way: position is divided by 0.001 and its
 * x is negated, rotation has x and w negated, and scale is copied. Afterwards the custom
 * transformation is removed and the bounds are recalculated. For example, a localPosition of
 * (0.25, 0.1, -0.05) is stored as (-250, 100, -50).
 */
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;

namespace MellaRix.Tools
{
    public class ComponentOriginalTransformation : MonoBehaviour
    {
        public void SetOriginalTransformation(ComponentScript component)
        {
            // The record is looked up by the component's AssemblyID and used without a null check.
            var componentData = DataManager.Instance.GetReader().GetById<InternalComponent>(component.AssemblyID);

            // Dividing by 0.001 scales each coordinate by 1000, and x is negated.
            var position = new InternalVector3(
                -(component.transform.localPosition.x / 0.001f),
                component.transform.localPosition.y / 0.001f,
                component.transform.localPosition.z / 0.001f
            );

            // (-x, y, z, -w) is the negation of (x, -y, -z, w), so it is the same rotation as the
            // one mirrored by flipping the x axis. This matches the negated x of the position.
            var rotation = new InternalVector4(
                -component.transform.localRotation.x,
                component.transform.localRotation.y,
                component.transform.localRotation.z,
                -component.transform.localRotation.w
            );

            var scale = new InternalVector3(
                component.transform.localScale.x,
                component.transform.localScale.y,
                component.transform.localScale.z
            );

            componentData.Transformation = new InternalTransformation(position, rotation, scale);

            // The stored transformation now describes the current pose, so the custom
            // transformation is dropped and the bounds are rebuilt.
            component.RemoveCustomTransformation();
            component.RecalculateBounds();
        }

        /// <summary>
        /// Applies the same conversion as SetOriginalTransformation to the given p, r and s instead
        /// of the component's current transform.
        /// </summary>
        public void ResetOriginalTransformation(
            ComponentScript component,
            Vector3 p,
            Quaternion r,
            Vector3 s
        )
        {
            var componentData = DataManager.Instance.GetReader().GetById<InternalComponent>(component.AssemblyID);

            var position = new InternalVector3(
                -(p.x / 0.001f),
                p.y / 0.001f,
                p.z / 0.001f
            );

            var rotation = new InternalVector4(
                -r.x,
                r.y,
                r.z,
                -r.w
            );

            var scale = new InternalVector3(s.x, s.y, s.z);
            componentData.Transformation = new InternalTransformation(position, rotation, scale);

            component.RemoveCustomTransformation();
            component.RecalculateBounds();
        }
    }
}
