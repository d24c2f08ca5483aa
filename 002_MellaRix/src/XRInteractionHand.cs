/*
 * Extends the Leap interaction hand to switch grab classifiers with the input device type. Once a
 * provider is assigned, the first setup installs the hand-tracking classifier and subscribes to
 * CurrentTrackedDataProvider.OnChangeProvider. Each later device change releases any grasp and
 * installs a classifier set up for hands or for XR controllers. OnDestroy unsubscribes only if
 * setup took place.
 */
using MellaRix.Selection;
using MellaRix.VRInput;
using Leap.Unity;
using Leap.Unity.Interaction;
using Leap.Unity.Interaction.Internal;
using UnityEngine;

public class XRInteractionHand : InteractionHand
{
    private InputDeviceType _handType = InputDeviceType.HandTracking;
    private bool _initializeXRInteraction;
    public override LeapProvider leapProvider
    {
        get => base.leapProvider;
        set
        {
            base.leapProvider = value;
            InitializeXRInteraction();
        }
    }

    private void InitializeXRInteraction()
    {
        // The flag stops a second provider assignment from subscribing again.
        if ((leapProvider != null) && !_initializeXRInteraction)
        {
            _initializeXRInteraction = true;
            ChangeProvider(_handType);
            CurrentTrackedDataProvider.OnChangeProvider += ChangeProvider;
        }
    }

    private void OnDestroy()
    {
        if (_initializeXRInteraction)
        {
            CurrentTrackedDataProvider.OnChangeProvider -= ChangeProvider;
            _initializeXRInteraction = false;
        }
    }

    /// <summary>
    /// Both properties build a new classifier on each read. The controller version differs from the
    /// hand version in its first three and its ninth and tenth numbers and in the final flag.
    /// </summary>
    private HeuristicGrabClassifier GetHandGrabClassifier =>
        new HeuristicGrabClassifier(this, 0.0f, 0.08f, 0.65f, -0.1f, 0.012f, 0.017f, 0.2f, 0.0f, -0.025f, 0.1f, 0,
        QueryTriggerInteraction.UseGlobal, false);
    private HeuristicGrabClassifier GetControllerGrabClassifier =>
        new HeuristicGrabClassifier(this, 0.2f, 0.4f, 0.05f, -0.1f, 0.012f, 0.017f, 0.2f, 0.0f, 0.1f, 0.02f, 0,
        QueryTriggerInteraction.UseGlobal, true);

    private void ChangeProvider(InputDeviceType handType)
    {
        // Any grasp is released first, so the new classifier starts with the hand holding nothing.
        ReleaseGrasp();
        HeuristicGrabClassifier grabClassifier;
        if (handType == InputDeviceType.XRController)
        {
            grabClassifier = GetControllerGrabClassifier;
        }
        else
        {
            grabClassifier = GetHandGrabClassifier;
        }
        this.grabClassifier = grabClassifier;
    }

}
