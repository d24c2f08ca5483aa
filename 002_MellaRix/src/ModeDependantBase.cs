/*
 * Base for components that react to switches between XR and desktop mode: Awake hooks the abstract
 * OnModeChange to both XRManager switch events, so subclasses overriding Awake or OnDestroy must
 * call the base versions.
 */
using MellaRix;
using MellaRix.XRMode;
using UnityEngine;

public abstract class ModeDependantBase : MonoBehaviour
{

    public XRManager.Mode Mode;

    protected abstract void OnModeChange();

    protected virtual void Awake()
    {
        Singleton<XRManager>.Instance.OnSwitchToXRMode += OnModeChange;
        // OnDestroy unsubscribes, so the singleton does not keep destroyed instances referenced.
        Singleton<XRManager>.Instance.OnSwitchToDesktopMode += OnModeChange;
    }

    protected virtual void OnDestroy()
    {
        Singleton<XRManager>.Instance.OnSwitchToXRMode -= OnModeChange;
        Singleton<XRManager>.Instance.OnSwitchToDesktopMode -= OnModeChange;
    }
}
