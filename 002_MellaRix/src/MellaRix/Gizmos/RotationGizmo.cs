/*
 * Initializes a gizmo for the given components through the Gizmo base and labels its GameObject
 * with the gizmo's Name.
 */
using UnityEngine;
using CAD2VR.UnityExport.ObjectScripts;

namespace MellaRix.Gizmos
{
    public class RotationGizmo : Gizmo
    {
        public override void Initialize(ComponentScript[] targets, Material PreviewMaterial = null)
        {
            base.Initialize(targets, PreviewMaterial);

            gameObject.name = $"Rotation Gizmo [{Name}]";
        }
    }
}
