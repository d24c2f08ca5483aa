/*
 * Keeps, per component AssemblyID, a pair of preview objects placed at the component's original
 * transformation: an origin preview left visible and a snap preview created inactive. ShowPreview
 * replaces any existing pair for the component, and HidePreview destroys it. The public
 * DestroyContainer overload removes an entry given its id and container directly. Each
 * PreviewContainer also caches the component's InteractionBehaviour when one is present.
 */
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix;
using MellaRix.Gizmos;
using MellaRix.Tools;
using Leap.Unity.Interaction;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Container to save grabbable and preview state
/// </summary>
public class PreviewContainer
{
    public ComponentScript Component;
    public InteractionBehaviour InteractionBehaviour;
    public Preview OriginPreview;
    public Preview SnapPreview;
    public bool IsSnapping;

    public PreviewContainer(ComponentScript component, Preview originPreview, Preview snapPreview)
    {
        Component = component;

        // InteractionBehaviour stays null when the component has none.
        if (component.TryGetComponent(out InteractionBehaviour interactionBehaviour))
        {
            InteractionBehaviour = interactionBehaviour;
        }
        OriginPreview = originPreview;
        SnapPreview = snapPreview;
    }
}

public class GraspablePreview : MonoBehaviour
{

    public Dictionary<int, PreviewContainer> Previews
    {
        get { return _previews; }

    }

    private Dictionary<int, PreviewContainer> _previews = new Dictionary<int, PreviewContainer>();

    public void Initialize()
    {
        // Replaces the dictionary without destroying the preview objects held by the previous one.
        _previews = new Dictionary<int, PreviewContainer>();
    }

    public void HidePreview(ComponentScript component)
    {
        DestroyContainer(component);
    }

    public void ShowPreview(ComponentScript component)
    {
        // Destroying first keeps AssemblyID unique, since Dictionary.Add in CreatingPreview throws
        // on a duplicate key.
        DestroyContainer(component);
        CreatingPreview(component);
    }

    private void DestroyContainer(ComponentScript component)
    {
        if (_previews.ContainsKey(component.AssemblyID))
        {
            DestroyContainer(component.AssemblyID, _previews[component.AssemblyID]);
        }
    }

    public void DestroyContainer(int id, PreviewContainer previewContainer)
    {
        // DestroyImmediate removes both objects now rather than at the end of the frame, so a
        // preview created right after never coexists with its predecessor.
        DestroyImmediate(previewContainer.OriginPreview.gameObject);
        DestroyImmediate(previewContainer.SnapPreview.gameObject);
        _previews.Remove(id);
    }

    private void CreatingPreview(ComponentScript component)
    {
        InternalTransformation originalTransformation = component.GetOriginalTransformation();

        // Origin preview
        Preview originPreview = GizmoManager.Instance.CreatePreview(component);
        // The original local position and rotation are turned into world space through the
        // component's Parent: TransformPoint for the position, and the parent rotation times the
        // local rotation.
        originPreview.transform.SetPositionAndRotation(component.Parent.TransformPoint(originalTransformation.GetPosition()), component.Parent.rotation * originalTransformation.GetRotation());
        originPreview.name = "Origin" + originPreview.name;

        // Snap preview
        Preview snapPreview = GizmoManager.Instance.CreatePreview(component);
        snapPreview.transform.SetPositionAndRotation(component.Parent.TransformPoint(originalTransformation.GetPosition()), component.Parent.rotation * originalTransformation.GetRotation());
        snapPreview.gameObject.SetActive(false);
        snapPreview.name = "Snap" + snapPreview.name;

        // Container
        PreviewContainer container = new PreviewContainer(component, originPreview, snapPreview);

        // Add to dictionary
        _previews.Add(component.AssemblyID, container);
    }
}
