/*
 * Enlarges a child LineRenderer's width, and the CapsuleCollider radius if there is one, while the
 * InteractionBehaviour is primary hovered or ForceEffect is set. Otherwise it eases both back.
 * Start records the original sizes that Update uses as targets, and removes the component when no
 * LineRenderer exists. Update moves a fraction of the way towards the target each frame instead of
 * snapping.
 */
using Leap.Unity.Interaction;
using UnityEngine;

[RequireComponent(typeof(InteractionBehaviour))]
public class LineRendererInteractionEffect : MonoBehaviour
{
    /// <summary>
    /// Multiplier applied to the original width and radius while the effect is on; 2 doubles them.
    /// </summary>
    [Range(1, 5)]
    public float EffectSizeFactor = 2;
    public bool PlayEffectOnStart = true;

    private float _originalWidth;
    private float _originalColliderRadius;
	
	private InteractionBehaviour _interactionBehaviour;
    private LineRenderer _lineRenderer;
    private CapsuleCollider _capsuleCollider;

    private bool _wasLastFrameActive;
	private float _pingPongTimer;

    [SerializeField]
	private bool _forceEffect;

    public bool ForceEffect
    {
        get { return _forceEffect; }
        set { _forceEffect = value; }
    }


    protected virtual void Start()
    {
		_interactionBehaviour = GetComponent<InteractionBehaviour>();
        _wasLastFrameActive = false;

        _lineRenderer = GetComponentInChildren<LineRenderer>();

        if (_lineRenderer == null)
        {
            Debug.LogError("No LineRenderer found");
            Destroy(this);
            // Without a LineRenderer there is nothing to scale, so setup stops here.
            return;
        }

        _originalWidth = _lineRenderer.widthMultiplier;

        _capsuleCollider = GetComponent<CapsuleCollider>();
        if (_capsuleCollider != null)
        {
            _originalColliderRadius = _capsuleCollider.radius;
        }
    }

    protected virtual void Update()
    {
        // Per-frame blend fraction: at 60 fps, 9 × 0.0167 ≈ 0.15 of the remaining gap is closed
        // each frame. The clamp to 1 snaps to the target when a frame lasts 1/9 s or longer.
        float lerpFactor = Mathf.Min(1f, 9f * Time.deltaTime);

        if (_forceEffect || _interactionBehaviour.isPrimaryHovered)
        {

            var collierRadius = _capsuleCollider != null ? _capsuleCollider.radius : 0;
            // Width and radius are eased together as one Vector2; without a collider, the y
            // component is computed and then ignored.
            var scaledWidth = Vector2.Lerp(new Vector2(_lineRenderer.widthMultiplier, collierRadius),
                                                        new Vector2(_originalWidth * EffectSizeFactor, _originalColliderRadius * EffectSizeFactor), lerpFactor);
            _lineRenderer.widthMultiplier  = scaledWidth.x;

			if (_capsuleCollider != null)
            {
                _capsuleCollider.radius = scaledWidth.y;
            }

            // _pingPongTimer restarts on the first active frame and then counts seconds of
            // continuous activation.
            if (!_wasLastFrameActive)
            {
				_pingPongTimer = 0;
				_wasLastFrameActive = true;
            }
            else
            {
				_pingPongTimer += Time.deltaTime;
            }

        }
        else
        {
			_wasLastFrameActive = false;

            var collierRadius = _capsuleCollider != null ? _capsuleCollider.radius : 0;
            var scaledWidth = Vector2.Lerp(new Vector2(_lineRenderer.widthMultiplier, collierRadius),
                                                        new Vector2(_originalWidth, _originalColliderRadius), lerpFactor);
            _lineRenderer.widthMultiplier = scaledWidth.x;

            if (_capsuleCollider != null)
            {
                _capsuleCollider.radius = scaledWidth.y;
            }
        }
    }

    public void Reset()
    {

    }
}
