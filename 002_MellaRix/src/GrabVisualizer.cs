/*
 * Changes the shared outline effect while the sibling movement tool moves an object. Start
 * subscribes to the tool's begin and end events. On begin, the first set flag decides the
 * behaviour, checked in the order HideOutline, LerpOutline, LerpOutlinePermanantly,
 * BlinkOutlineOnce; with none set, the outline just takes GrabbedOutlineColor. The coroutines
 * write OutlineEffectsManager.Instance.VisualEffect.OutlineColor, and _active is the only state
 * they share with the end handler.
 */
using MellaRix;
using MellaRix.Outline;
using MellaRix.Tools;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(IMovementTool))]
public class GrabVisualizer : MonoBehaviour
{
    public Color GrabbedOutlineColor = Color.green;

    public bool HideOutline;
    public bool LerpOutline;
    public bool LerpOutlinePermanantly;
    public bool BlinkOutlineOnce;

    /// <summary>
    /// Duration in seconds of one fade in FlashOutlineColor or LerpPermanantly, and of the hold in
    /// BlinkOnce.
    /// </summary>
    public float _lerpTime = 1;

    /// <summary>
    /// True between the begin and end events; LerpPermanantly keeps running only while it is set.
    /// </summary>
    private bool _active = false;

    private IMovementTool _movementTool;
    private void Awake()
    {
        _movementTool = GetComponent<IMovementTool>();
    }

    private void Start()
    {
        _movementTool.OnMovementBegin += OnMovementBegin;
        _movementTool.OnMovementEnd += OnMovementEnd;
    }

    private void OnMovementBegin()
    {
        _active = true;

        if (HideOutline)
        {
            OutlineEffectsManager.Instance.VisualEffect.Enabled = false;

            return;
        }

        if (LerpOutline)
        {
            StartCoroutine(FlashOutlineColor());
            return;
        }

        if (LerpOutlinePermanantly)
        {
            StartCoroutine(LerpPermanantly());

            return;
        }

        if (BlinkOutlineOnce)
        {
            StartCoroutine(BlinkOnce());
            return;
        }



        OutlineEffectsManager.Instance.VisualEffect.OutlineColor = GrabbedOutlineColor;
    }


    IEnumerator FlashOutlineColor()
    {

        Color originalColor = OutlineEffectsManager.Instance.VisualEffect.OutlineColor;

        float time = 0f;
        // Fades to the grab colour over _lerpTime, then back to the colour read at the start. Each
        // loop ends by writing its exact target, because time / _lerpTime stays below 1 inside the
        // loop.
        while (time < _lerpTime)
        {
            OutlineEffectsManager.Instance.VisualEffect.OutlineColor = Color.Lerp(originalColor, GrabbedOutlineColor, time / _lerpTime);
            yield return null;
            time += Time.deltaTime;
        }
        OutlineEffectsManager.Instance.VisualEffect.OutlineColor = GrabbedOutlineColor;

        time = 0f;
        while (time < _lerpTime)
        {
            OutlineEffectsManager.Instance.VisualEffect.OutlineColor = Color.Lerp(GrabbedOutlineColor, originalColor, time / _lerpTime);
            yield return null;
            time += Time.deltaTime;
        }
        OutlineEffectsManager.Instance.VisualEffect.OutlineColor = originalColor;
    }

    IEnumerator BlinkOnce()
    {
        Color originalColor = OutlineEffectsManager.Instance.VisualEffect.OutlineColor;
        OutlineEffectsManager.Instance.VisualEffect.OutlineColor = GrabbedOutlineColor;
        yield return new WaitForSeconds(_lerpTime);
        OutlineEffectsManager.Instance.VisualEffect.OutlineColor = originalColor;
    }

    IEnumerator LerpPermanantly()
    {

        Color originalColor = OutlineEffectsManager.Instance.VisualEffect.OutlineColor;
        bool pingPong = true;

        float time = 0f;
        while (_active)
        {
            // pingPong chooses the fade direction. With _lerpTime 1, the factor rises from 0 to 1
            // over one second and then falls back, and the time left over after each wrap carries
            // into the next half.
            OutlineEffectsManager.Instance.VisualEffect.OutlineColor = Color.Lerp(originalColor, GrabbedOutlineColor, pingPong ? time / _lerpTime : 1- time / _lerpTime);
            yield return null;
            time += Time.deltaTime;

            if(time > _lerpTime)
            {
                time -= _lerpTime;
                pingPong = !pingPong;
            }
        }
        OutlineEffectsManager.Instance.VisualEffect.OutlineColor = originalColor;
    }


    private void OnMovementEnd()
    {
        _active = false;

        if (HideOutline)
        {
            OutlineEffectsManager.Instance.VisualEffect.Enabled = true;

            return;
        }

        // Every mode other than HideOutline ends by asking the effect for its standard colour.
        OutlineEffectsManager.Instance.VisualEffect.ResetToStandardColor();
    }
}
