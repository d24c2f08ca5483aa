/*
 * Shows where the single selected component started while a movement tool with origin snapping is
 * active: a preview at its original transform, an optional line from origin to current position,
 * and a snap preview that replaces the component's mesh when releasing it would snap it back.
 * UpdatePreview rebuilds this state when commands run or are undone, on deselection and on scene
 * scale changes, while clearing the environment only destroys it. Every frame, Update repositions
 * the previews and the line and reads four mode flags to choose between starting a fade coroutine
 * and switching modes instantly. Fade coroutines report completion through callbacks that set the
 * final flags, so code must read the flags rather than assume a fade has finished.
 */
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Import;
using MellaRix.Gizmos;
using MellaRix.LayerManagement;
using MellaRix.Outline;
using MellaRix.Selection;
using MellaRix.Transformations;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Tools {
    /// <summary>
    /// This class is reponsible for visualizing the original position of the target component.
    /// The component is visualized through the use of a preview object and a line is drawn to the origin of the 
    /// preview if near the origin.
    /// </summary>
    [RequireComponent(typeof(IMovementTool))]
    public class MovementPreviewController : MonoBehaviour {
        [Tooltip("Whether to show a line from the moved object to the preview (origin).")]
        public bool ShowOriginLine;
        [Tooltip("When true, the preview object is being drawn as fully opaquewhen the grabbed object will snap to the origin position.")]
        public bool VisualizeOriginSnapping = true;

        /// <summary>
        /// Alpha that the snap preview fades to, or is set to instantly, while it stands in for the
        /// hidden component meshes.
        /// </summary>
        private float _targetAlpha = 0.4f;
        private Preview _originPreview;
        private Preview _snapPreview;
        private IMovementTool _movementTool;
        private LineRenderer _originLine;
        private ComponentScript _targetComponent;
        /// <summary>
        /// Hysteresis for WillSnapToOrigin: set once the component is seen outside the snapping
        /// range, and cleared on rebuild or when snapped mode is removed, so a component that
        /// starts inside the range only snaps after leaving and re-entering it.
        /// </summary>
        private bool _startSnapping;
        /// <summary>
        /// While a fade coroutine runs, _fadesToOpaque or _fadesToTransparent is true, and its
        /// callback turns that into _isOpaque or _isTransparent; the instant Set/Remove methods
        /// assign all four flags directly.
        /// </summary>
        public bool _fadesToOpaque;
        public bool _fadesToTransparent;
        public bool _isOpaque;
        public bool _isTransparent;
        /// <summary>
        /// Update sets this back to zero while any fade runs or the preview is transparent, so the
        /// alpha pulse restarts from its midpoint whenever that state ends.
        /// </summary>
        float _timeSinceLastFade;
        private int _defaultLayer;

        #region Unity Methods

        public void Awake() {
            _movementTool = GetComponent<IMovementTool>();
            InitializeLineRenderer();
            // Commands, undo and deselection can change which component is selected or where it
            // started, so each one rebuilds the preview from scratch.
            Singleton<ICommandManager>.Instance.OnCommandExecuted += UpdatePreview;
            Singleton<ICommandManager>.Instance.OnCommandUndo += UpdatePreview;
            Singleton<SelectionManager>.Instance.OnDeselect += UpdatePreview;
            // The scaling component exists only after a scene is imported, so the listener is
            // attached on each import; a scale change rebuilds the preview so it is placed again
            // from the parent's current transform.
            Singleton<ModelImportBase>.Instance.OnImportSucceed += delegate (ISceneScript scene) {
                ((SceneScript)scene).GetComponent<SceneScaling>().OnScaleChanged.AddListener(ScaleChanged);
            };
            Singleton<ApplicationManager>.Instance.OnEnvironmentCleared += Clear;
            _defaultLayer = LayerMask.NameToLayer("Default");
        }

        // visualize the component in its original position when in movement mode
        // or when the component has been moved by the user.
        public void Update() {
            // Without a target and origin preview there is nothing to drive; imprecise previews
            // keep the pose they were created with and get no line, snapping or fading.
            if (!PreviewExists() || !_originPreview.IsPrecise) {
                return;
            }

            // The snap preview copies the component's current pose so that, once it replaces the
            // hidden meshes, it appears exactly where the component is.
            _snapPreview.transform.position = _targetComponent.transform.position;
            _snapPreview.transform.rotation = _targetComponent.transform.rotation;

            // Get move value, to fade the preview in
            Vector3 boundsCenter = _targetComponent.Bounds.center;
            Vector3 boundsCenterOrigin = _targetComponent.GetBoundsCenterOrigin();
            // Squared distance between current and original bounds centers; it only controls the
            // origin line width.
            float moveValue = Mathf.Abs((boundsCenter - boundsCenterOrigin).sqrMagnitude);

            // show a line between the origin and the target object
            // which has zero length at first and lerps up to its full width.
            if (_originLine != null) {
                // Three points let the width curve from InitializeLineRenderer peak at the
                // midpoint.
                _originLine.SetPosition(0, boundsCenterOrigin);
                _originLine.SetPosition(1, (boundsCenterOrigin + boundsCenter) / 2);
                // After these positions the width multiplier is 0.001 while moveValue is at most
                // 1/52 (about 0.139 units apart), falls linearly, and reaches zero at 2/52 (about
                // 0.196 units), so the line only shows close to the origin.
                _originLine.SetPosition(2, boundsCenter);
                // https://www.wolframalpha.com/input?i=%281+-+clamp%28x+*+52+-+1%2C+0%2C+1%29%29+*+0.001+from+0+to+0.1
                _originLine.widthMultiplier = 0.001f * (1 - Mathf.Clamp01(moveValue * 52 - 1));
            }

            if (_fadesToOpaque || _fadesToTransparent || _isTransparent) {
                _timeSinceLastFade = 0;
            }
            _timeSinceLastFade += Time.deltaTime;
            float movementIntensity = _originPreview.AverageIntensity;
            // Alpha pulses between 0.1 and an upper bound that drops as intensity rises, over a
            // period of pi seconds; with intensity 0 the bound is 0.8, and at time 0 the weight is
            // 0.5, giving 0.45.
            float targetAlphaIntensityDependent = Mathf.Lerp(.1f, (1 - movementIntensity) * 0.4f + .4f, .5f * (Mathf.Sin(2f * _timeSinceLastFade) + 1f));

            // With this off, the origin preview is neither moved nor re-alphaed; only the snap
            // preview pose and the line update.
            if (!VisualizeOriginSnapping) {
                return;
            }

            if (WillSnapToOrigin()) {

                // This cast holds because WillSnapToOrigin returns true only after
                // OriginSnappingEnabled confirmed the mechanic's exact type.
                TransformContainer originSnappedTransform = ((SnapToOrigin)_movementTool.TransformMechanic).GetOriginSnappedTransform(_targetComponent);

                // The TargetComponent is not yet SnappedToOrigin, while it will be when released so use the
                // origin snapped transformation of the target
                _originPreview.transform.SetPositionAndRotation(
                    _targetComponent.Parent.TransformPoint(originSnappedTransform.position),
                    _targetComponent.Parent.rotation * originSnappedTransform.rotation);

                // Fade in snap preview
                if (!(_isTransparent || _fadesToTransparent || _fadesToOpaque)) {
                    // Fades start only from the steady opaque state; LerpSetOriginSnappedMode sets
                    // _fadesToTransparent, so later frames take the instant branch instead of
                    // starting more coroutines.
                    LerpSetOriginSnappedMode();
                    StartCoroutine(_originPreview.LerpToOpaque());
                }
                else {

                    // Set Instant
                    if (boundsCenter == boundsCenterOrigin) {
                        // Once fading has begun, changes are instant: at the exact origin the
                        // snapped visuals are removed, anywhere else they are restored if a
                        // removal had hidden the origin preview.
                        if (_originPreview.gameObject.activeSelf) {
                            RemoveOriginSnappedMode();
                        }
                    }
                    else {
                        if (!_originPreview.gameObject.activeSelf) {
                            SetOriginSnappedMode();
                        }
                    }
                }
                // Returning skips the code below, which would move the origin preview back to the
                // original transform.
                return;
            }

            // Unity's Vector3 equality treats centers less than about 1e-5 apart as equal; a
            // running fade is left to finish before the previews are hidden.
            if (boundsCenter == boundsCenterOrigin) {
                if (!_fadesToOpaque && !_fadesToTransparent && _originPreview.gameObject.activeSelf) {
                    RemoveOriginSnappedMode();
                }
                return;
            }

            // don't fade when the preview is already fading out
            if (!_originPreview.gameObject.activeSelf) {
                // RemoveOriginSnappedMode may have hidden the origin preview, so it is shown again
                // once the component moves away.
                SetOriginSnappedMode();
            }

            // reset the transform for the preview to the original transformation.
            InternalTransformation originalTransform = _targetComponent.GetOriginalTransformation();
            // Undoes the origin-snapped pose that the snapping branch may have applied on an
            // earlier frame.
            _originPreview.transform.SetPositionAndRotation(_targetComponent.Parent.TransformPoint(originalTransform.GetPosition()),
                _targetComponent.Parent.rotation * originalTransform.GetRotation());

            // make the target snapped preview partially transparent
            if (!(_isOpaque || _fadesToOpaque || _fadesToTransparent)) {
                // Leaving snapped mode: the snap preview fades back, and its callback re-enables
                // the meshes and hides it, while the origin preview fades to the pulsing alpha.
                LerpRemoveOriginSnappedMode();
                StartCoroutine(_originPreview.LerpToTransparent(targetAlphaIntensityDependent));
            }

            // While fading to opaque the coroutine owns the alpha; otherwise the pulsing alpha is
            // reapplied every frame.
            if (_fadesToOpaque) {
                return;
            }

            _originPreview.SetAlpha(targetAlphaIntensityDependent);
        }

        public void OnDisable() {
            DestroyPreview();
        }

        public void OnDestroy() {
            // The singletons may already be gone during teardown, so they are checked before
            // unsubscribing.
            if (Singleton<ICommandManager>.Exists()) {
                Singleton<ICommandManager>.Instance.OnCommandExecuted -= UpdatePreview;
                Singleton<ICommandManager>.Instance.OnCommandUndo -= UpdatePreview;
            }
            if (Singleton<SelectionManager>.Exists()) {
                Singleton<SelectionManager>.Instance.OnDeselect -= UpdatePreview;
            }
        }

        /// <summary>
        /// Adapter for events that pass an argument; the argument is ignored.
        /// </summary>
        private void UpdatePreview(object a) {
            UpdatePreview();
        }

        #endregion

        #region Methods

        // Updates the preview of the selected component.
        public void UpdatePreview() {
            // The old state is always torn down first, so failing any check below leaves no
            // preview at all.
            _startSnapping = false;
            DestroyPreview();

            if (!ShouldShowPreview()) {
                return;
            }
            _targetComponent = Singleton<SelectionManager>.Instance.First();

            if (_targetComponent == null) {
                return;
            }

            InternalTransformation originalTransform = _targetComponent.GetOriginalTransformation();

            // The original transform is stored relative to the parent, so TransformPoint and the
            // parent's rotation convert it to world space; the snap preview stays inactive until
            // snapped mode.
            if (_targetComponent.IsLeaf()) {
                // create the original position preview
                _originPreview = Singleton<GizmoManager>.Instance.CreatePreview(_targetComponent);
                _originPreview.transform.SetPositionAndRotation(
                    _targetComponent.Parent.TransformPoint(originalTransform.GetPosition()), // world space transforms
                    _targetComponent.Parent.rotation * originalTransform.GetRotation());
                _originPreview.name = "Origin" + _originPreview.name;

                // create the origin snapped preview
                _snapPreview = Singleton<GizmoManager>.Instance.CreatePreview(_targetComponent);
                _snapPreview.transform.SetPositionAndRotation(
                    _targetComponent.Parent.TransformPoint(originalTransform.GetPosition()),// world space transforms
                    _targetComponent.Parent.rotation * originalTransform.GetRotation());
                _snapPreview.gameObject.SetActive(false);
                _snapPreview.name = "Snap" + _snapPreview.name;

            }
            else {
                // Temporarily move the component to its original transformation.
                Vector3 backPosition = _targetComponent.transform.position;
                Quaternion backRotation = _targetComponent.transform.rotation;
                Vector3 backScale = _targetComponent.transform.localScale;
                // The component is posed at its original local transform only while CreatePreview
                // runs; its saved world pose and local scale are restored right after, and no snap
                // preview is made in this branch.
                _targetComponent.transform.localPosition = _targetComponent.GetOriginalTransformation().GetPosition();
                _targetComponent.transform.localRotation = _targetComponent.GetOriginalTransformation().GetRotation();
                _targetComponent.transform.localScale = _targetComponent.GetOriginalTransformation().GetScale();

                // Preview is a new temporary component
                _originPreview = Singleton<GizmoManager>.Instance.CreatePreview(_targetComponent);

                _targetComponent.transform.SetPositionAndRotation(backPosition, backRotation);
                _targetComponent.transform.localScale = backScale;
            }

            if (ShowOriginLine) {
                UpdateOriginLine();
            }
        }

        private bool ShouldShowPreview() {
            // A preview needs an active tool whose mechanic is exactly SnapToOrigin, exactly one
            // selected component, and that component active in the hierarchy.
            if (!_movementTool.IsActive) {
                return false;
            }

            if (!OriginSnappingEnabled()) {
                return false;
            }

            // only show when one component is selected.
            if (Singleton<SelectionManager>.Instance.Count != 1) {
                return false;
            }

            // don't show a preview for a selected object that is disabled
            if (!Singleton<SelectionManager>.Instance.First().gameObject.activeInHierarchy) {
                return false;
            }

            return true;
        }

        private void DestroyPreview() {
            if (PreviewExists()) {
                // destroy origin snap preview.
                if (_originPreview.IsPrecise) {
                    // Snapped mode may have hidden the component meshes, so it is removed first to
                    // re-enable them before the previews are destroyed.
                    RemoveOriginSnappedMode();
                    _snapPreview.StopAllCoroutines();
                    if (_snapPreview != null) {
                        _snapPreview.Destroy();
                    }
                }

                _originPreview.StopAllCoroutines();
                if (_originPreview != null) {
                    _originPreview.Destroy();
                }
                // With no target, PreviewExists is false and Update stops immediately.
                _targetComponent = null;
            }

            if (_originLine != null) {
                // signals when to update the transforms again
                _originLine.enabled = false;
            }
        }

        private void Clear() {
            DestroyPreview();
        }

        #endregion

        private void InitializeLineRenderer() {
            // ORIGIN LINE
            GameObject lineGO = new GameObject("OriginLine");
            _originLine = lineGO.AddComponent<LineRenderer>();
            _originLine.transform.parent = transform;
            _originLine.material = Resources.Load<Material>("Materials/OriginLine");
            _originLine.enabled = false;
            // The curve gives zero width before a quarter and after three quarters of the line's
            // length and full width at its middle.
            _originLine.positionCount = 3;
            _originLine.widthMultiplier = 0.001f;

            AnimationCurve originLineWidthCurve = new AnimationCurve();
            originLineWidthCurve.AddKey(.25f, 0.0f);
            originLineWidthCurve.AddKey(.50f, 1.0f);
            originLineWidthCurve.AddKey(.75f, 0.0f);
            _originLine.widthCurve = originLineWidthCurve;
        }

        private void UpdateOriginLine() {
            _originLine.gameObject.name = $"OriginLine ({_originPreview.Name})";

            // Zeroed so a stale line is not drawn before Update sets real positions.
            _originLine.SetPosition(0, Vector3.zero);
            _originLine.SetPosition(1, Vector3.zero);
            _originLine.SetPosition(2, Vector3.zero);

            _originLine.enabled = true;
        }

        #region mesh colorization
         
        /// <summary>
        /// Returns whether the selected object will be snapped to
        /// its origin when released.
        /// </summary>
        /// <returns>Whether the selected object will snap to its origin.</returns>
        private bool WillSnapToOrigin() {
            if (Singleton<SelectionManager>.Instance.Count != 1) {
                return false;
            }

            if (!OriginSnappingEnabled()) {
                return false;
            }

            if (_targetComponent == null) {
                return false;
            }

            SnapToOrigin t = (SnapToOrigin)_movementTool.TransformMechanic;
            Vector3 center = _targetComponent.Bounds.center;

            // Example: grabbed inside the range, the first check leaves _startSnapping false;
            // after moving out it becomes true, and re-entering then returns true.
            bool closeToOrigin = t.WithinSnappingBoundRange(_targetComponent, center);

            // start snapping when originally outside range and moved in range.
            if (closeToOrigin && _startSnapping) {
                return true;
            }
            else if (!closeToOrigin) {
                _startSnapping = true;
            }

            return false;
        }

        private bool OriginSnappingEnabled() {
            // Exact type comparison, so a subclass of SnapToOrigin does not count; this makes the
            // casts to SnapToOrigin elsewhere valid.
            return this._movementTool.TransformMechanic.GetType().Equals(typeof(SnapToOrigin));
        }

        // Lerp the mesh to opaque colour
        private void LerpSetOriginSnappedMode() {
            // Meshes stay hidden until the opaque fade's callback or RemoveOriginSnappedMode
            // re-enables them.
            _targetComponent.MeshRenderers.ForEach(x => x.enabled = false); // avoid displaying default mesh and preview at same time
            _snapPreview.gameObject.SetActive(true);
            _originPreview.SetLayer(Singleton<OutlineEffectsManager>.Instance.OutlineLayer(EffectType.MeshEffect));
            SetMeshNotOutlined();
            _fadesToOpaque = false;
            _fadesToTransparent = true;
            _isOpaque = false;
            StartCoroutine(_snapPreview.LerpToTransparent(_targetAlpha, () => { _fadesToTransparent = false; _isTransparent = true; }));
        }

        // Lerp the mesh to original colour
        private void LerpRemoveOriginSnappedMode() {
            ResetPreviewLayer(_originPreview.gameObject);
            SetMeshOutlined();
            _fadesToTransparent = false;
            _fadesToOpaque = true;
            _isTransparent = false;
            StartCoroutine(_snapPreview.LerpToOpaque(() => { 
                _targetComponent.MeshRenderers.ForEach(x => x.enabled = true); 
                _snapPreview.gameObject.SetActive(false); _fadesToOpaque = false; _isOpaque = true; }));
        }

        // Set instantly
        private void SetOriginSnappedMode() {
            // Instant switch: the snap preview gets the target alpha at once and the flags jump
            // straight to transparent.
            _snapPreview.StopAllCoroutines();
            _originPreview.gameObject.SetActive(true);
            _targetComponent.MeshRenderers.ForEach(x => x.enabled = false);
            _snapPreview.SetAlpha(_targetAlpha);
            _snapPreview.gameObject.SetActive(true);
            _isOpaque = false;
            _isTransparent = true;
            _fadesToOpaque = false;
            _fadesToTransparent = false;
        }

        // Remove instantly
        private void RemoveOriginSnappedMode() {
            // Fades are started on this behaviour, so stopping its coroutines also skips their
            // callbacks; that is why every flag is set here directly.
            StopAllCoroutines();
            SetMeshOutlined();
            if (_originPreview != null) _originPreview.gameObject.SetActive(false);
            _targetComponent.MeshRenderers.ForEach(x => x.enabled = true);
            _snapPreview.gameObject.SetActive(false);
            _isOpaque = true;
            _isTransparent = false;
            _fadesToOpaque = false;
            _fadesToTransparent = false;
            _startSnapping = false;
        }

        private void SetMeshOutlined() {
            if (_targetComponent == null) return;
            for (int i = 0; i < _targetComponent.MeshRenderers.Count; i++) {
                if (_targetComponent.MeshRenderers[i] == null) continue;

                // LayerManager decides each mesh's layer, which restores its outline after
                // SetMeshNotOutlined moved it to the CAD layer.
                Singleton<LayerManager>.Instance.RefreshLayer(_targetComponent.MeshRenderers[i].gameObject);
            }

        }

        private void SetMeshNotOutlined() {
            if (_targetComponent == null) return;
            for (int i = 0; i < _targetComponent.MeshRenderers.Count; i++) {
                if (_targetComponent.MeshRenderers[i] == null) continue;
                _targetComponent.MeshRenderers[i].gameObject.layer = LayerMask.NameToLayer("CAD");
            }
        }

        private void ResetPreviewLayer(GameObject g) {
            // Applied recursively so every child of the preview returns to the Default layer.
            g.layer = _defaultLayer; // Because the MeshPreview script changes its layer
            foreach (Transform child in g.transform) {
                ResetPreviewLayer(child.gameObject);
            }
        }
        #endregion

        private bool PreviewExists() {
            if (_targetComponent == null) {
                return false;
            }
            if (_originPreview == null) {
                return false;
            }
            return true;
        }

        private void ScaleChanged(float sceneScale) {
            // Rebuilds the preview so it is placed again after the scene scale changes.
            UpdatePreview();
        }
    }
}
