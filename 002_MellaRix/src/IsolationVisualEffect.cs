/*
 * Moves the mesh renderers of components onto or off the "Isolate" layer. While anything is
 * isolated, it also hides the "CAD" layer from the camera and from index-tip collisions. The work
 * runs in coroutines that yield once more than FRAME_PAUSE seconds of real time have passed, and
 * the assembly tree is suspended for Isolation while a run is underway and released when it ends.
 * Callers start the work through the public Action fields that Awake wires up. Initialize must
 * supply the IsolationManager first, because RefreshVisualEffect reads its Count.
 */
using MellaRix;
using MellaRix.Isolation;
using MellaRix.LayerManagement;
using MellaRix.Rendering;
using MellaRix.UI.AssemblyTree;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CAD2VR.UnityExport.ObjectScripts;

public class IsolationVisualEffect : MonoBehaviour
{
    /// <summary>
    /// Real-time budget in seconds per frame, checked before each renderer.
    /// </summary>
    private float FRAME_PAUSE = 0.04f;

    /// <summary>
    /// Starting from an empty lambda means invoking an action never hits null, even before Awake
    /// adds its handler.
    /// </summary>
    public System.Action OnRefreshVisualEffect = () => { };
    public System.Action<ComponentScript> OnAddLayer = (x) => { };
    public System.Action<ComponentScript> OnRemoveLayer = (x) => { };
    public System.Action<List<ComponentScript>, bool> OnOneForAll = (x, y) => { };

    private IsolationManager _isolationManager;
    private float _realtimeSinceLastFrame;

    private void Awake()
    {
        OnRefreshVisualEffect += RefreshVisualEffect;
        OnAddLayer += AddLayer;
        OnRemoveLayer += RemoveLayer;
        OnOneForAll += OneForAll;
    }

    /// <summary>
    /// A true flag moves the components onto the Isolate layer; a false flag takes them off it.
    /// </summary>
    private void OneForAll(List<ComponentScript> components, bool isIsolation)
    {
        if (isIsolation)
        {
            AddComponentsToLayer(components);
            return;
        }

        RemoveComponentsToLayer(components);
    }

    public void Initialize(IsolationManager isolationManager)
    {
        // Stopping the coroutines skips their own release, so the suspension is released here
        // instead.
        StopAllCoroutines();
        Singleton<AssemblyTreeSuppress>.Instance.OnReleaseBy(AssemblyTreeSuppressType.Isolation);
        _isolationManager = isolationManager;
        SetVisible();
    }

    public void RemoveLayer(ComponentScript component)
    {
        var components = new List<ComponentScript>() { component };
        RemoveComponentsToLayer(components);
    }

    private void RemoveComponentsToLayer(List<ComponentScript> components)
    {
        Singleton<AssemblyTreeSuppress>.Instance.OnSuspensionBy(AssemblyTreeSuppressType.Isolation);
        StartCoroutine(RemoveLayerComponent(components));
    }

    private IEnumerator RemoveLayerComponent(List<ComponentScript> components)
    {
        // Visibility follows the manager's current count before any layer is changed.
        RefreshVisualEffect();

        foreach (var component in components)
        {
            if (component == null)
            {
                continue;
            }

            for (var i = 0; i < component.MeshRenderers.Count; i++)
            {
                if (component == null || component.MeshRenderers[i] == null)
                {
                    continue;
                }

                // A renderer whose GameObject has no parent component is left on its layer.
                var currentComponent = component.MeshRenderers[i].gameObject.GetParentComponent();

                if (currentComponent == null)
                {
                    continue;
                }

                if (FramePause())
                {
                    yield return null;
                }

                // A renderer stays on Isolate while its parent component is still isolated
                // somewhere in its hierarchy.
                if (!_isolationManager.IsIsolatedInHierarchy(currentComponent))
                {
                    Singleton<LayerManager>.Instance.RemoveLayerRecursive(component.MeshRenderers[i].gameObject, LayerMask.NameToLayer("Isolate"));
                }
            }
        }

        Singleton<AssemblyTreeSuppress>.Instance.OnReleaseBy(AssemblyTreeSuppressType.Isolation);
    }

    private bool FramePause()
    {
        // Example: with the last yield at 10.00 s and now 10.05 s, the gap of 0.05 exceeds 0.04,
        // so it yields and the mark moves to 10.05. The mark starts at 0, so the first check
        // usually yields.
        if (Time.realtimeSinceStartup - _realtimeSinceLastFrame > FRAME_PAUSE)
        {
            _realtimeSinceLastFrame = Time.realtimeSinceStartup;
            return true;
        }

        return false;
    }

    private void AddLayer(ComponentScript component)
    {
        var components = new List<ComponentScript>() { component };
        AddComponentsToLayer(components);
    }

    private void AddComponentsToLayer(List<ComponentScript> components)
    {
        Singleton<AssemblyTreeSuppress>.Instance.OnSuspensionBy(AssemblyTreeSuppressType.Isolation);
        StartCoroutine(AddLayerComponent(components));
    }

    private IEnumerator AddLayerComponent(List<ComponentScript> components)
    {
        RefreshVisualEffect();

        foreach (var component in components)
        {
            if (component == null)
            {
                continue;
            }

            for (var i = 0; i < component.MeshRenderers.Count; i++)
            {
                // Unlike removal, no parent-component or isolation check is made here.
                if (component.MeshRenderers[i] == null)
                {
                    continue;
                }

                if (FramePause())
                {
                    yield return null;
                }

                Singleton<LayerManager>.Instance.SetLayerRecursive(component.MeshRenderers[i].gameObject, LayerMask.NameToLayer("Isolate"));
            }
        }

        Singleton<AssemblyTreeSuppress>.Instance.OnReleaseBy(AssemblyTreeSuppressType.Isolation);
    }

    private void RefreshVisualEffect()
    {
        // Any isolated component hides CAD; none shows it again.
        if (_isolationManager.Count > 0)
        {
            SetInvisible();
        }
        else
        {
            SetVisible();
        }
    }

    public void SetVisible()
    {
        Singleton<CameraManager>.Instance.SetLayerVisible(LayerMask.NameToLayer("CAD"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("IndexTipLayer"), LayerMask.NameToLayer("CAD"), false);
    }

    private void SetInvisible()
    {
        Singleton<CameraManager>.Instance.SetLayerInvisible(LayerMask.NameToLayer("CAD"));
        // Also turns off collisions between the index tip and CAD, so hidden parts cannot be
        // touched.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("IndexTipLayer"), LayerMask.NameToLayer("CAD"), true);
    }

    public void Clear()
    {
        StopAllCoroutines();
        // Released only while suspended, so calling Clear after a finished run does not release
        // twice.
        if (Singleton<AssemblyTreeSuppress>.Instance.IsSuspendedBy(AssemblyTreeSuppressType.Isolation))
        {
            Singleton<AssemblyTreeSuppress>.Instance.OnReleaseBy(AssemblyTreeSuppressType.Isolation);
        }
        SetVisible();
    }
}
