/*
 * Gives a Leap hand model an intersection material and switches its colors whenever a same-handed
 * interaction controller begins or ends a grasp. A sound plays when the grasp begins. Start finds
 * the HandModel and subscribes to the matching controllers. It also copies the material from
 * Resources and assigns that one copy to every renderer under the hand, so a single SetColor call
 * recolors the whole hand.
 */
using System.Collections.Generic;
using Leap.Unity;
using UnityEngine;
using Leap.Unity.Interaction;
using Leap.Unity.Attributes;

[RequireComponent(typeof(HandModel))]
public class IntersectionHandController : MonoBehaviour
{
    /// <summary>
    /// Any Inspector value is replaced in Start by the AudioSource on this object.
    /// </summary>
    public AudioSource _audioSource;

    private HandModel _intersectionHand;

    /// <summary>
    /// Start replaces this with a new list, so entries set in the Inspector are discarded.
    /// </summary>
    public List<InteractionController> _compatibleControllers;
    private ReadonlyHashSet<InteractionController> _interactionControllers;
    private Material _intersectionMaterial;

    // Default colors
    public Color MainColor = new Color32(169, 219, 255, 0);

    public Color IntersectionColor = new Color32(207, 240, 255, 255);

    // Grabbed hand colors
    public Color GrabbedMainColor = new Color32(169, 219, 255, 0);

    public Color GrabbedIntersectionColor = new Color32(207, 240, 255, 255);

    private void Start()
    {
        _intersectionHand = GetComponent<HandModel>();

        _compatibleControllers = new List<InteractionController>();
        InitInteractionControllers();

        // Works on a copy so that SetColor does not change the material asset loaded from
        // Resources.
        _intersectionMaterial = new Material((Material)Resources.Load("Materials/IntersectionEffect", typeof(Material)));
        SetMaterialRecursive(_intersectionHand.transform, _intersectionMaterial);

        _audioSource = GetComponent<AudioSource>();
    }

    private void InitInteractionControllers()
    {
        _interactionControllers = InteractionManager.instance.interactionControllers;
        foreach(InteractionController controller in _interactionControllers)
        {
            if (SameHand(controller))
            {
                _compatibleControllers.Add(controller);

                controller.OnGraspBegin += OnGraspBegin;
                controller.OnGraspEnd += OnGraspEnd;
            }
        }
    }

    private void OnGraspBegin()
    {
        SetGrabbedIntersectionEffect();

        // Stop before Play restarts the clip from the beginning if it is still playing.
        _audioSource.Stop();
        _audioSource.Play();
    }

    private void OnGraspEnd()
    {
        ResetIntersectionEffect();
    }

    private void SetGrabbedIntersectionEffect()
    {
        _intersectionMaterial.SetColor("_RegularColor", GrabbedMainColor);
        _intersectionMaterial.SetColor("_IntersectionColor", GrabbedIntersectionColor);
    }

    private void ResetIntersectionEffect()
    {
        _intersectionMaterial.SetColor("_RegularColor", MainColor);
        _intersectionMaterial.SetColor("_IntersectionColor", IntersectionColor);
    }

    /// <summary>
    /// True only when the controller's side matches the hand's Handedness; a controller that
    /// reports neither side gives false.
    /// </summary>
    private bool SameHand(InteractionController controller)
    {
        if (controller.isRight)
        {
            if (_intersectionHand.Handedness.Equals(Chirality.Right))
            {
                return true;
            }
        }

        if (controller.isLeft)
        {
            if (_intersectionHand.Handedness.Equals(Chirality.Left))
            {
                return true;
            }
        }

        return false;
    }

    private void SetMaterialRecursive(Transform t, Material m)
    {
        if (t == null)
        {
            return;
        }

        Renderer r = t.GetComponent<Renderer>();
        if (r != null)
        {
            // sharedMaterial makes every renderer reference the same instance, which is what lets
            // one SetColor affect them all.
            r.sharedMaterial = m;
        }

        foreach (Transform child in t)
        {
            SetMaterialRecursive(child, m);
        }
    }
}
