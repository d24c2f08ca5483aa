/*
 * Turns a component's stored transformation into a TransformContainer of position, rotation and
 * scale. GetTransformation uses the component's custom transformation when it has one and
 * otherwise falls back to the original one. GetOriginTransformation reads only the original.
 */
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.DataModel;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Transformations;
using Leap.Unity.Interaction;
using UnityEngine;

namespace MellaRix.Tools
{
    public class ComponentTransformation : MonoBehaviour
    {
        public TransformContainer GetTransformation(ComponentScript component)
        {
            InternalTransformation customTransformation;
            // When there is no custom transformation, both public methods return the same values.
            if (component.HasCustomTransformation())
            {
                customTransformation = component.GetTransformation();
            }
            else
            {
                customTransformation = component.GetOriginalTransformation();
            }
            return new TransformContainer(customTransformation.GetPosition(), customTransformation.GetRotation(), customTransformation.GetScale());
        }

        public TransformContainer GetOriginTransformation(ComponentScript component)
        {
            InternalTransformation transformation = component.GetOriginalTransformation();
            return new TransformContainer(transformation.GetPosition(), transformation.GetRotation(), transformation.GetScale());
        }
    }
}
