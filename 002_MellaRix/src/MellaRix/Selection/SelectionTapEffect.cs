/*
 * Drives the fingertip selection visuals for one selection point: a circle that fades in while
 * selection is allowed, a dot that settles on the CAD component the finger points at, and a tap
 * ring that expands where a selection happened. Each Update, and only while a file is loaded,
 * refreshes the allowed state and places and orients the circle and the ring. Unless an object is
 * grasped, it also casts for a target and moves the dot. Selections arrive through
 * OnInteractiveSelect, which is registered in OnEnable and removed in OnDisable, and they start
 * coroutines for the colour timers and the ring growth. Both line renderers share one Gradient and
 * its key arrays, so the colour or alpha last written carries into the next gradient assigned to
 * either of them.
 */
using System.Collections;
using UnityEngine;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.ColliderGeneration;
using MellaRix.Rendering;
using MellaRix.Utilities;
using MellaRix.Tools.Grab;
using MellaRix.Tools.Selection;

namespace MellaRix.Selection
{
public class SelectionTapEffect : MonoBehaviour
{
    [Header("Object References")]
    [Tooltip("The circle that visualizes whether selection is possible.")]
    public LineRenderer SelectionCircle;
    [Tooltip("The circle that visualizes the hit point of a selection.")]
    public LineRenderer FingerTapCircle;

    public Transform SelectionDot;
    public InteractiveSelectionPoint SelectionPoint;
    public CCExtendedFingerDetector SelectionPoseDetector;

    [Header("Effect Colors")]
    [Tooltip("The color to use for the visualization of a single tap.")]
    public Color SingleTapColor = new Color(0, 0, 0, 0.8f);
    [Tooltip("The color to use for the visualization of a multi-tap.")]
    public Color MultiTapColor = new Color(0, 1, 1, 0.8f);

    [ColorUsage(false)] public Color DefaultCircleColor = new Color(1, 1, 1, 1);
    [ColorUsage(false)] public Color TapTimeCircleColor = new Color(0, 1, 1, 1);

    public float MaxCircleAlpha = 0.6f;

    [Header("Misc. FingerTapCircle Settings")]
    [Tooltip("The duration in seconds that the tap effect animates for.")]
    public float RadiusLerpSpeed = 0.15f;
    [Tooltip("The radius that the FingerTapCircle animates to.")]
    public float TargetRadius = 1.75f;

    [Header("SelectionDot Settings")]
    [Tooltip("Whether the selection circle should face towards the dot.")]
    public bool CircleLooksAtDot = true;

    [Header("Sound Effects")]
    [Tooltip("The audio clip to use for a single tap.")]
    public AudioClip SingleTapSound;
    [Tooltip("The audio clip to use for a multi-tap.")]
    public AudioClip MultiTapSound;

    /// <summary>
    /// Cached from SelectionCircle in Start and reused for both line renderers. The key arrays need
    /// at least two entries, because keys 0 and 1 are overwritten.
    /// </summary>
    private Gradient _gradient;
    private GradientColorKey[] _colorKeys;
    private GradientAlphaKey[] _alphaKeys;

    private Coroutine _circleColorCoroutine;
    private Coroutine _circleAlphaCoroutine;
    private Coroutine _circleRadiusCoroutine;
    private Coroutine _dotCoroutine;

    private AudioSource _singleTapAudioSource;
    private AudioSource _multiTapAudioSource;

    /// <summary>
    /// Smoothed world position of the dot. It is updated by UpdateDotProperties and reset to the
    /// fingertip on this point's own selections.
    /// </summary>
    private Vector3 _currentDotPosition = -Vector3.up;
    private Vector3 _lastSelectionPosition;
    private Color _dotColor = new Color(1, 1, 1, 0);
    
    private bool _multiTapInProgress;
    private bool _selectionAllowed;
    /// <summary>
    /// Frame time accumulated while a target change is being held back. It is compared with
    /// _debounceThreshold (0.15 s) and reset to 0 once a change is accepted.
    /// </summary>
    private float _skippedTime;
    private float _debounceThreshold = 0.15f;

    private Material _selectionDotMaterial;

    private ComponentScript _selectionIntent;
    
    public float scaleFactor = 10.0f;
    public float powFactor = 2.0f;

    void Start()
    {
        _gradient = SelectionCircle.colorGradient;
        _colorKeys = SelectionCircle.colorGradient.colorKeys;
        _alphaKeys = SelectionCircle.colorGradient.alphaKeys;

        _selectionDotMaterial = SelectionDot.GetComponent<MeshRenderer>().material;

        _singleTapAudioSource = CreateAudioSource(SingleTapSound);
        _multiTapAudioSource = CreateAudioSource(MultiTapSound);
    }

    /// <summary>
    /// Each clip gets its own AudioSource on this GameObject, set not to play on awake and at half
    /// volume.
    /// </summary>
    private AudioSource CreateAudioSource(AudioClip clip)
    {
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.clip = clip;
        audioSource.volume = 0.5f;
        return audioSource;
    }

    /// <summary>
    /// Edge-triggered: the dot, the circle fade and the per-hand interactive event only fire when
    /// the allowed state flips, not on every frame.
    /// </summary>
    private void RefreshSelectionState()
    {
        if (InteractiveSelection.Instance.IsSelectionAllowed(SelectionPoint.Chirality))
        {
            if (!_selectionAllowed)
            {
                SetSelectionActive();
                _selectionAllowed = true;
                if (SelectionPoint.Chirality == Chirality.Left)
                {
                    InteractiveSelectionLocalEvent.Instance.OnLeftInteractive.Invoke(_selectionAllowed);
                }
                else
                {
                    InteractiveSelectionLocalEvent.Instance.OnRightInteractive.Invoke(_selectionAllowed);
                }
            }
        }
        else if (_selectionAllowed)
        {
            SetSelectionInactive();
            _selectionAllowed = false;
            if (SelectionPoint.Chirality == Chirality.Left)
            {
                InteractiveSelectionLocalEvent.Instance.OnLeftInteractive.Invoke(_selectionAllowed);
            }
            else
            {
                InteractiveSelectionLocalEvent.Instance.OnRightInteractive.Invoke(_selectionAllowed);
            }
        }
    }

    private void SetSelectionActive()
    {
        SelectionDot.gameObject.SetActive(true);
        ShowCircle();
    }

    private void SetSelectionInactive()
    {
        SelectionDot.gameObject.SetActive(false);
        HideCircle();
    }

    void Update()
    {
        if (UserPermissions.IsFileInEnvironment)
        {
            RefreshSelectionState();
            // The circle sits 1 cm in front of the selection point, along its forward axis.
            SelectionCircle.transform.position = SelectionPoint.transform.position + SelectionPoint.transform.forward * 0.01f;

            // 0.04 is 0.2 squared, so the circle turns to face the dot only while the dot is
            // within 20 cm. Otherwise it copies the selection point's rotation.
            if ((_currentDotPosition - SelectionPoint.transform.position).sqrMagnitude < 0.04f && CircleLooksAtDot)
            {
                SelectionCircle.transform.rotation = Quaternion.LookRotation(GetSafeVector((Vector3.Normalize(_currentDotPosition - SelectionPoint.transform.position))), SelectionPoint.transform.up);
            }
            else
            {
                SelectionCircle.transform.rotation = SelectionPoint.transform.rotation;
            }

            // The tap ring stays at the last selection position but takes the circle's current
            // orientation.
            FingerTapCircle.transform.SetPositionAndRotation(_lastSelectionPosition, SelectionCircle.transform.rotation);
            if (!GrabToolManager.Instance.IsObjectGrasped())
            {
                UpdateSelectionDot();
            }
        }
    }

    /// <summary>
    /// Hides the circle, the tap ring and the dot while an object is grasped and shows them
    /// otherwise, calling SetActive only when the state differs.
    /// </summary>
    private void UpdateEffectVisibility()
    {
        if (GrabToolManager.Instance.IsObjectGrasped())
        {
            if (SelectionCircle.gameObject.activeSelf)
            {
                SelectionCircle.gameObject.SetActive(false);
            }
            if (FingerTapCircle.gameObject.activeSelf)
            {
                FingerTapCircle.gameObject.SetActive(false);
            }
            if (SelectionDot.gameObject.activeSelf)
            {
                SelectionDot.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!SelectionCircle.gameObject.activeSelf)
            {
                SelectionCircle.gameObject.SetActive(true);
            }
            if (!FingerTapCircle.gameObject.activeSelf)
            {
                FingerTapCircle.gameObject.SetActive(true);
            }
            if (!SelectionDot.gameObject.activeSelf)
            {
                SelectionDot.gameObject.SetActive(true);
            }
        }
    }

    private void UpdateSelectionDot()
    {
        // 0.0004 is 0.02 squared. The target is recast only when the rendered dot is at least 2 cm
        // from the selection point and no multi-tap window is open. Otherwise the dot keeps its
        // last position and colour.
        if ((SelectionDot.position - SelectionPoint.transform.position).sqrMagnitude >= 0.0004f && !_multiTapInProgress)
        {
            RaycastHit hitInfo;
            ComponentScript newSelectionIntent = DetermineSelectionIntent(out hitInfo);
            UpdateDotProperties(newSelectionIntent, hitInfo);
        }

        SelectionDot.position = _currentDotPosition;

        Vector3 directionToDot = Vector3.Normalize(_currentDotPosition - SelectionPoint.transform.position);
        SelectionDot.rotation = Quaternion.LookRotation(GetSafeVector(directionToDot), Vector3.up);

        // The colour, including the alpha from UpdateDotProperties or from the tap timer, is
        // written every frame, even when no cast happened.
        _selectionDotMaterial.color = _dotColor;
    }

    /// <summary>
    /// Quaternion.LookRotation cannot use a zero vector, which occurs when the dot coincides with
    /// the selection point, so the point's forward axis is used instead.
    /// </summary>
    private Vector3 GetSafeVector(Vector3 vec)
    {
        return vec == Vector3.zero ? SelectionPoint.transform.forward : vec;
    }

    private void UpdateDotProperties(ComponentScript newSelectionIntent, RaycastHit? hitInfo = null)
    {
        if (newSelectionIntent != null)
        {
            // Starts from the point on the component closest to the fingertip. If that point lies
            // more than 75° off the pointing direction, the cast hit point is used instead. When
            // called from UpdateSelectionDot, the hit is always supplied.
            Vector3 dotTarget = newSelectionIntent.ClosestPoint(SelectionPoint.transform.position);

            if (hitInfo != null && !IsInFront(dotTarget))
            {
                dotTarget = ((RaycastHit)hitInfo).point;
            }

            // When the component changes, the dot is held in place while _skippedTime is under
            // 0.15 s of accumulated frame time. After that it jumps to the new target in one step,
            // with no smoothing.
            if (newSelectionIntent != _selectionIntent)
            {
                if (_skippedTime < _debounceThreshold)
                {
                    dotTarget = _currentDotPosition;
                    _skippedTime += Time.deltaTime;
                }
                else
                {
                    _skippedTime = 0f;
                }
                _currentDotPosition = dotTarget;
            }
            else
            {
                // On the same component, a target jump of more than 3.5 cm is held back the same
                // way; smaller moves reset the timer.
                if ((_currentDotPosition - dotTarget).magnitude > 0.035f && _skippedTime < _debounceThreshold)
                {
                    dotTarget = _currentDotPosition;
                    _skippedTime += Time.deltaTime;
                }
                else
                {
                    _skippedTime = 0f;
                }

                // For distance d, the weight kept on the old position is (1 - clamp01(d *
                // scaleFactor))^powFactor. With the defaults 10 and 2, d = 2 cm keeps 0.64 and
                // moves the dot 36% toward the target. At d of 10 cm or more the dot snaps fully,
                // and a held target (d = 0) leaves it still.
                float currentDistance = Mathf.Pow(1f - Mathf.Clamp01((_currentDotPosition - dotTarget).magnitude * scaleFactor), powFactor); // Apply power 2 to change the smooth attribute
                float newDistance = 1f - currentDistance;

                _currentDotPosition = currentDistance * _currentDotPosition + newDistance * dotTarget;
            }

            _selectionIntent = newSelectionIntent;

            Vector3 directionToDot = _currentDotPosition - SelectionPoint.transform.position;

            // Dot opacity falls with distance d from the fingertip as (1 - clamp01(4d))^2, so 10
            // cm gives 0.36 and 25 cm or more makes the dot invisible.
            float alpha = Mathf.Pow(1f - Mathf.Clamp01(directionToDot.magnitude * 4f),2); // Apply power 2 to change the smooth attribute
            _dotColor.a = alpha;
        }
        else
        {
            // With no component under the finger, the dot is made fully transparent, and
            // _selectionIntent keeps its previous value.
            _dotColor.a = 0f;
        }
    }

    private ComponentScript DetermineSelectionIntent(out RaycastHit hitInfo)
    {
        // A 1 cm sphere cast up to 1 m along the pointing direction, against the visible CAD
        // layers plus the CAD layer. A miss is detected through the null collider of the hit it
        // leaves.
        Physics.SphereCast(SelectionPoint.transform.position, 0.01f, SelectionPoint.transform.forward, out hitInfo, 1f, LayerMaskUtility.Join(Singleton<CameraManager>.Instance.VisibleCADLayers,LayerMask.NameToLayer("CAD")));

        if (hitInfo.collider == null)
        {
            return null;
        }

        ComponentScript currentComponent = Singleton<ColliderManager>.Instance.GetComponentScript(hitInfo.collider);
        if (currentComponent == null)
        {
            return null;
        }

        return currentComponent;
    }

    /// <summary>
    /// Compares the angle between the direction to the point and the forward axis; 75° or less
    /// counts as in front.
    /// </summary>
    private bool IsInFront(Vector3 point, float angleThreshold = 75f)
    {
        if (Vector3.Angle(point - SelectionPoint.transform.position, SelectionPoint.transform.forward) > angleThreshold)
        {
            return false;
        }

        return true;
    }

    private void OnSelect(ComponentScript component, ComponentScript baseComponent, InteractiveSelectionPoint selectionPoint, bool isMultiTap)
    {
        SetCircleTimer();

        // && binds before ||. The dot timer therefore restarts for this point's own selections, or
        // when another point selected a component whose base component matches this point's
        // selection intent. The circle timer above restarts for every selection.
        if (selectionPoint != SelectionPoint && baseComponent == _selectionIntent || selectionPoint == SelectionPoint)
        {
            SetDotTimer();
        }

        if (selectionPoint != SelectionPoint)
        {
            return;
        }

        // Only this point's own selections move the dot to the fingertip and place the tap ring 1
        // cm ahead, where Update keeps it.
        _currentDotPosition = SelectionPoint.transform.position;
        _lastSelectionPosition = SelectionPoint.transform.position + SelectionPoint.transform.forward * 0.01f;

        PlayTapEffect(isMultiTap);
    }

    private void PlayTapEffect(bool isMultiTap)
    {
        // Stopping the running growth lets a quick second tap restart the ring from its base size.
        if (_circleRadiusCoroutine != null)
        {
            StopCoroutine(_circleRadiusCoroutine);
        }
        if (isMultiTap)
        {
            SetGradientColor(FingerTapCircle, MultiTapColor);
        }
        else
        {
            SetGradientColor(FingerTapCircle, DefaultCircleColor);
        }

        _circleRadiusCoroutine = StartCoroutine(LerpCircleRadius(TargetRadius, RadiusLerpSpeed));
    }

    private void EventRegistration()
    {
        InteractiveSelection.Instance.OnInteractiveSelect += OnSelect;
    }

    private void RemovalOfEventRegistration()
    {
        // Stopping coroutines here abandons any pending colour timer or ring growth partway
        // through.
        StopAllCoroutines();
        InteractiveSelection.Instance.OnInteractiveSelect -= OnSelect;
    }

    private void OnDisable()
    {
        RemovalOfEventRegistration();
    }

    private void OnEnable()
    {
        EventRegistration();
    }

    private IEnumerator LerpCircleRadius(float radius, float targetTime)
    {
        // Z scale stays 0 while X and Y grow from 1 to radius over targetTime seconds; with the
        // defaults that is 1 to 1.75 over 0.15 s. The renderer is disabled when the growth
        // finishes.
        Vector3 scale = new Vector3(1, 1, 0);
        FingerTapCircle.transform.localScale = scale;

        FingerTapCircle.enabled = true;

        float currentTime = 0f;

        while (true)
        {
            currentTime += Time.deltaTime;

            float t = Mathf.Clamp01(currentTime / targetTime);
            FingerTapCircle.transform.localScale = scale * Mathf.Lerp(1, radius, t);

            if (currentTime >= targetTime)
            {
                break;
            }
            yield return null;
        }

        FingerTapCircle.enabled = false;
    }

    private void SetCircleTimer()
    {
        if (_circleColorCoroutine != null)
        {
            StopCoroutine(_circleColorCoroutine);
        }

        SetGradientColor(SelectionCircle, TapTimeCircleColor);

        // The circle returns to DefaultCircleColor 0.05 s before the double-tap pause ends. For
        // example, a 0.3 s pause shows the tap colour for 0.25 s.
        float delay = InteractiveSelection.Instance.DoubleTapPause - 0.05f;

        _circleColorCoroutine = StartCoroutine(LerpGradientColor(DefaultCircleColor, delay));
    }

    private void SetDotTimer()
    {
        if (_dotCoroutine != null)
        {
            StopCoroutine(_dotCoroutine);
        }

        // Sets the opaque tap colour. Because _multiTapInProgress blocks recasting,
        // UpdateDotProperties cannot overwrite this alpha until SetDotColor finishes.
        _dotColor = TapTimeCircleColor;

        float delay = InteractiveSelection.Instance.DoubleTapPause - 0.05f;

        _dotCoroutine = StartCoroutine(SetDotColor(DefaultCircleColor, delay));
    }

    private IEnumerator SetDotColor(Color targetColor, float targetTime)
    {
        _multiTapInProgress = true;
        yield return new WaitForSeconds(targetTime);
        _dotColor = targetColor;
        _multiTapInProgress = false;
    }

    private void ShowCircle()
    {
        if (_circleAlphaCoroutine != null)
        {
            StopCoroutine(_circleAlphaCoroutine);
        }
        _circleAlphaCoroutine = StartCoroutine(LerpGradientAlpha(0.8f, 1));
    }

    private void HideCircle()
    {
        if (_circleAlphaCoroutine != null)
        {
            StopCoroutine(_circleAlphaCoroutine);
        }
        _circleAlphaCoroutine = StartCoroutine(LerpGradientAlpha(0, 1));
    }

    /// <summary>
    /// Each frame lerps from the stored key alpha, which already includes MaxCircleAlpha, so the
    /// fade is not linear. On the final frame t = 1, and the keys land on targetAlpha *
    /// MaxCircleAlpha; for ShowCircle that is 0.8 * 0.6 = 0.48.
    /// </summary>
    private IEnumerator LerpGradientAlpha(float targetAlpha, float targetTime)
    {
        float currentTime = 0f;
        while (true)
        {
            currentTime += Time.deltaTime;

            float t = Mathf.Clamp01(currentTime / targetTime);
            float alpha = Mathf.Lerp(_alphaKeys[0].alpha, targetAlpha, t);

            SetGradientAlpha(alpha);

            if (currentTime >= targetTime)
            {
                break;
            }
            yield return null;
        }
    }


    private IEnumerator LerpGradientColor(Color targetColor, float targetTime)
    {
        yield return new WaitForSeconds(targetTime);
        SetGradientColor(SelectionCircle, targetColor);
    }

    private void SetGradientAlpha(float alpha)
    {
        // Both keys, at times 0 and 1, get the same alpha, so the whole circle fades evenly.
        _alphaKeys[0] = new GradientAlphaKey(alpha * MaxCircleAlpha, 0);
        _alphaKeys[1] = new GradientAlphaKey(alpha * MaxCircleAlpha, 1);

        _gradient.SetKeys(_colorKeys, _alphaKeys);
        SelectionCircle.colorGradient = _gradient;
    }

    /// <summary>
    /// Writes a uniform colour into the shared key arrays and assigns the shared gradient to the
    /// given renderer.
    /// </summary>
    private void SetGradientColor(LineRenderer lineRenderer, Color color)
    {
        _colorKeys[0] = new GradientColorKey(color, 0);
        _colorKeys[1] = new GradientColorKey(color, 1);

        _gradient.SetKeys(_colorKeys, _alphaKeys);
        lineRenderer.colorGradient = _gradient;
    }
}
}
