/*
 * Places and fills the floating distance label of a measurement tool. Awake finds the
 * MeasurementTool on this object or a parent and routes hover and grasp events of its start, end
 * and line handles into a delayed choice of where the label sits. Each Update then resizes the
 * backing plane, eases the label toward that spot, picks which of two text faces is shown, and
 * rewrites the text and line tiling only when the distance or scene scale changed. SetScene
 * supplies the scene transform whose x scale turns world distances into displayed values.
 */
using System.Collections;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Configuration;
using MellaRix.Measurement;
using MellaRix.Rendering;
using Leap.Unity.Interaction;
using TMPro;
using UnityEngine;

namespace MellaRix.Measurement
{
    public class MeasurementDisplay : MonoBehaviour
    {
        #region Variables

        #region Public Variables

        public Transform DirectionPlane;
        public Transform DisplayPlane;
        public TextMeshPro DistanceDisplay1;
        public TextMeshPro DistanceDisplay2;
        /// <summary>
        /// Update moves and turns the label only while this is true;
        /// MeasurementDisplayNetworkMovement sets it from PhotonView ownership.
        /// </summary>
        public bool AllowUpdatingTransforms { get => _allowUpdatingTransforms; set => _allowUpdatingTransforms = value; }
        /// <summary>
        /// Smoothing rates per second: each frame the label moves the fraction min(1, rate ×
        /// deltaTime) toward its target, so at 60 fps the idle rate 10 closes about 17% of the gap
        /// and the grasp rate 25 about 42%.
        /// </summary>
        public float SmoothCounterIdle = 10f;
        public float SmoothCounterRotation = 15f;
        public float SmoothCounterGrasping = 25f;

        #endregion

        #region Private Variables

        MeasurementTool _measurementTool;
        Material _lineMaterial;
        Coroutine _hoverRoutine;

        InteractionBehaviour _lineInteraction;
        InteractionBehaviour _startInteraction;
        InteractionBehaviour _endInteraction;

        /// <summary>
        /// Where the label sits: 0 at the start handle, 1 at the line's midpoint, 2 at the end
        /// handle; set by SelectDisplayPositionState and reset to 1 by ForceTransformation.
        /// </summary>
        int _displayPositionState = 1;

        MeshRenderer _textMeshA;
        MeshRenderer _textMeshB;
        /// <summary>
        /// Last face choice from SelectActiveText, kept so the text renderers are switched only
        /// when the camera crosses to the other side.
        /// </summary>
        bool _dotChange;

        Transform _sceneTransform;
        float _sceneScale = 1f;
        /// <summary>
        /// Unless SetScene sets it first, this starts at 0 while GetSceneScale returns at least the
        /// default 1, so the first Update sees a scale change and writes both the text and the line
        /// tiling.
        /// </summary>
        float _lastSceneScale;
        float _lastDistance;

        bool _allowUpdatingTransforms = true;

        /// <summary>
        /// Lower-cased length unit name read from the configuration in Start.
        /// </summary>
        public string _configMeasurement;


        #endregion

        #region Unity Functions

        /// <summary>
        /// Needs a MeasurementTool here or in a parent with its line renderer and start, end and
        /// line handles already assigned. Every hover or grasp begin and end on the three handles
        /// goes to UpdateHover, and both text faces start hidden so SelectActiveText picks one on
        /// the first frame.
        /// </summary>
        protected virtual void Awake()
        {
            _measurementTool = GetComponentInParent<MeasurementTool>();

            _lineMaterial = _measurementTool.LineRenderer.material;

            _lineInteraction = _measurementTool.MeasurementLine.GetComponent<InteractionBehaviour>();
            _startInteraction = _measurementTool.MeasurementStart.GetComponent<InteractionBehaviour>();
            _endInteraction = _measurementTool.MeasurementEnd.GetComponent<InteractionBehaviour>();

            _startInteraction.OnPrimaryHoverBegin += UpdateHover;
            _endInteraction.OnPrimaryHoverBegin += UpdateHover;
            _lineInteraction.OnPrimaryHoverBegin += UpdateHover;
            _startInteraction.OnPrimaryHoverEnd += UpdateHover;
            _endInteraction.OnPrimaryHoverEnd += UpdateHover;
            _lineInteraction.OnPrimaryHoverEnd += UpdateHover;
            _startInteraction.OnGraspBegin += UpdateHover;
            _endInteraction.OnGraspBegin += UpdateHover;
            _lineInteraction.OnGraspBegin += UpdateHover;
            _startInteraction.OnGraspEnd += UpdateHover;
            _endInteraction.OnGraspEnd += UpdateHover;
            _lineInteraction.OnGraspEnd += UpdateHover;

            _textMeshA = DistanceDisplay1.GetComponent<MeshRenderer>();
            _textMeshB = DistanceDisplay2.GetComponent<MeshRenderer>();
            _textMeshA.enabled = false;
            _textMeshB.enabled = false;
            _lastDistance = 0;
        }


        protected void Start()
        {
            GetConfigSetup();
            // A settings change rewrites the label text right away instead of waiting for a
            // distance or scale change.
            ConfigManager.OnSettingsChanged += UpdateDisplayText;
        }

        private void GetConfigSetup()
        {
            _configMeasurement = ConfigManager.Instance.General.Units.Lengths;
            _configMeasurement = _configMeasurement.ToLower();
        }

        #endregion

        #endregion

        #region Private Functions

        public void SetScene(Transform scene)
        {
            _sceneTransform = scene;
            // Only the x axis is read, so the scene is treated as uniformly scaled; storing it as
            // the last scale means the next Update sees no scale change.
            _sceneScale = _sceneTransform.localScale.x;
            _lastSceneScale = _sceneScale;
        }

        /// <summary>
        /// Moves the label straight onto the line midpoint within one call instead of easing it
        /// over several frames; before Awake has found the tool it does nothing.
        /// </summary>
        public void ForceTransformation()
        {
            if (_measurementTool == null)
            {
                return;
            }
            //Remember old smoothing values
            float oldSmoothIdle = SmoothCounterIdle;
            float oldSmoothRotation = SmoothCounterRotation;
            float oldSmoothGrasping = SmoothCounterGrasping;

            //Set to maximum to have immediate position; a zero-length frame leaves it unmoved
            float newSmooth = Time.deltaTime > 0f ? 2f / Time.deltaTime : 0f;
            // With deltaTime 0.02 each rate becomes 100, and the lerp factor min(1, 100 × 0.02)
            // clamps to 1, so PlaceDisplayIdle or PlaceDisplayWhileGrasp lands exactly on the
            // target.
            SmoothCounterIdle = newSmooth;
            SmoothCounterRotation = newSmooth;
            SmoothCounterGrasping = newSmooth;

            //Set to simple handle display
            _displayPositionState = 1;

            // Runs the whole per-frame step, so plane size, text face and text are refreshed too;
            // the label only moves if AllowUpdatingTransforms is true.
            Update();

            //Reset to old smoothing values
            SmoothCounterIdle = oldSmoothIdle;
            SmoothCounterRotation = oldSmoothRotation;
            SmoothCounterGrasping = oldSmoothGrasping;

        }

        /// <summary>
        /// Restarts the delayed check on each event so only the last of a burst of hover and grasp
        /// changes decides the position; StartCoroutine cannot run on an inactive object, so an
        /// inactive display keeps its current state.
        /// </summary>
        private void UpdateHover()
        {
            if (_hoverRoutine != null)
            {
                StopCoroutine(_hoverRoutine);
            }
            if (gameObject.activeInHierarchy)
            {
                _hoverRoutine = StartCoroutine(SelectDisplayPositionState());
            }
        }

        private IEnumerator SelectDisplayPositionState()
        {
            // Waits 0.2 s of unscaled time before reading the handles; a handle wins only when it
            // alone is hovered or alone grasped, otherwise the label goes back to the midpoint.
            yield return new WaitForSecondsRealtime(0.2f);
            if ((_startInteraction.isPrimaryHovered && !_endInteraction.isPrimaryHovered) || (_startInteraction.isGrasped && !_endInteraction.isGrasped))
            {
                _displayPositionState = 0;
            }
            else if ((_endInteraction.isPrimaryHovered && !_startInteraction.isPrimaryHovered) || (_endInteraction.isGrasped && !_startInteraction.isGrasped))
            {
                _displayPositionState = 2;
            }
            else
            {
                _displayPositionState = 1;
            }
        }

        void Update()
        {



            AutoSizeDisplay();

            if (_allowUpdatingTransforms)
            {
                UpdateDisplayTransform();
            }

            SelectActiveText();

            //Update values when changed
            var scaleChanged = HasScaleChanged();
            // The scale result is kept in a variable because both Has...Changed methods store the
            // current value, so a second call in the same frame would return false;
            // HasDistanceChanged always runs as the left operand.
            if (HasDistanceChanged() || scaleChanged)
            {
                UpdateDisplayText();
            }
            if (scaleChanged)
            {
                // Line tiling depends only on the scene scale, not on the distance.
                UpdateLine();
            }
        }

        /// <summary>
        /// Compares with the value stored on the previous call, then stores the new one; exact
        /// float comparison means any tiny change rewrites the text.
        /// </summary>
        private bool HasDistanceChanged()
        {
            bool hasChanged = _lastDistance != _measurementTool.CurrentDistance;
            _lastDistance = _measurementTool.CurrentDistance;
            return hasChanged;
        }

        private bool HasScaleChanged()
        {
            bool hasChanged = _lastSceneScale != GetSceneScale();
            _lastSceneScale = GetSceneScale();
            return hasChanged;
        }

        /// <summary>
        /// A scene scale of 1 gives a raw tiling of 10, which CalculationTiling then brings into a
        /// bounded range.
        /// </summary>
        private void UpdateLine()
        {
            _lineMaterial.mainTextureScale = CalculationTiling(10 / GetSceneScale());
        }

        void SelectActiveText()
        {
            // cameraDir points from the camera to the label; a negative dot product means the
            // label's forward axis faces the camera, and then text B is shown instead of A, giving
            // a readable face from either side.
            Vector3 cameraDir = this.transform.position - CameraManager.Instance.Active.transform.position;
            bool shouldActiveA = Vector3.Dot(transform.forward, cameraDir) < 0;

            // Awake leaves both renderers disabled, so this branch also runs on the first frame
            // although _dotChange starts false.
            if (_dotChange != shouldActiveA || (!_textMeshA.enabled && !_textMeshA.enabled))
            {
                if (shouldActiveA)
                {
                    _textMeshA.enabled = false;
                    _textMeshB.enabled = true;
                }
                else
                {
                    _textMeshA.enabled = true;
                    _textMeshB.enabled = false;
                }
                _dotChange = shouldActiveA;
            }
        }

        public float DisplayValue(float value)
        {
            // Turns world units back into scene units: a 0.5 world distance in a scene scaled 0.01
            // displays as 50.
            return value / GetSceneScale();
        }

        void UpdateDisplayText()
        {
            string text = GetMeasurement(DisplayValue(_measurementTool.CurrentDistance));
            // Both faces get the same string so whichever one is visible is current.
            DistanceDisplay1.text = text;
            DistanceDisplay2.text = text;
        }

        public string GetMeasurement(float measurement)
        {
            return UnitUtility.ValueToDisplayName(measurement);
        }



        float RoundValue(float value, int nbDecimalPoints)
        {
            float power = Mathf.Pow(10, nbDecimalPoints);
            return Mathf.Round(value * power) / power;
        }

        float GetSceneScale()
        {
            // Without a scene transform the scale is 1, so distances are shown as world values.
            if (_sceneTransform == null)
            {
                return 1;
            }
            else
            {
                return _sceneTransform.localScale.x;
            }
        }

        /// <summary>
        /// Divider and scaler always multiply to 50, so a value below the divider of step i becomes
        /// tiling × 10^(5−i): 10 (scale 1) stops at divider 50 and stays 10, 0.1 (scale 100) stops
        /// at divider 0.5 and becomes 10. Most results land between 5 and 50; values of 500000 or
        /// more keep the multiplier 0.0001.
        /// </summary>
        Vector3 CalculationTiling(float tiling)
        {

            float tilingDevider = 0.00050f;
            float tilingScaler = 100000;
            float tilingMultiplier = 0.0001f;
            for (int i = 0; i < 10; i++)
            {
                if (tiling < tilingDevider)
                {
                    tilingMultiplier = tilingScaler;
                    break;
                }
                tilingDevider *= 10;
                tilingScaler /= 10;
            }

            // Only the x tiling varies; y stays 1.
            return new Vector2(tiling * tilingMultiplier, 1);
        }

        void UpdateDisplayTransform()
        {
            // Only 0 and 1 are tested, so any other value, 2 included, places the label at the end
            // handle.
            if (_displayPositionState == 0)
            {
                PlaceDisplayAtEnd(_startInteraction);
            }
            else if (_displayPositionState == 1)
            {
                PlaceDisplayAtLine(_lineInteraction);
            }
            else
            {
                PlaceDisplayAtEnd(_endInteraction);
            }
        }

        void PlaceDisplayAtLine(InteractionBehaviour lineInteraction)
        {

            // Puts the displays to the center of the magnitude as well as leveling up the display planes
            DirectionPlane.position = _measurementTool.MeasurementStart.WorldPosition;
            // Keeps the current rotation when the endpoints are closer than about 0.003 units
            // (squared 0.00001), where LookAt has no usable direction.
            Quaternion wantedRotation = transform.rotation;
            if ((_measurementTool.MeasurementStart.WorldPosition - _measurementTool.MeasurementEnd.WorldPosition).sqrMagnitude > 0.00001f)
            {
                DirectionPlane.LookAt(_measurementTool.MeasurementEnd.transform);
                // After LookAt points forward at the end, the 90° turn about y makes the plane's x
                // axis run along the measured line.
                DirectionPlane.rotation *= Quaternion.Euler(0, 90, 0);
                wantedRotation = DirectionPlane.rotation;
            }
            Vector3 wantedPosition = Vector3.Lerp(_measurementTool.MeasurementStart.WorldPosition, _measurementTool.MeasurementEnd.WorldPosition, 0.5f);

            //Set Transform
            if (_startInteraction.isGrasped || _endInteraction.isGrasped || _lineInteraction.isGrasped)
            {
                // Grasping any of the three handles switches to the faster grasp smoothing.
                PlaceDisplayWhileGrasp(wantedPosition, wantedRotation);
            }
            else
            {
                PlaceDisplayIdle(wantedPosition, wantedRotation);
            }
        }

        void PlaceDisplayAtEnd(InteractionBehaviour interactionObject)
        {


            // Get Components
            Vector3 wantedPosition = interactionObject.transform.position;
            // At a handle the label looks along the direction from the camera to itself, keeping
            // world up.
            Quaternion wantedRotation = Quaternion.LookRotation((transform.position - CameraManager.Instance.Active.transform.position), Vector3.up);

            //Set Transform
            if (interactionObject.isGrasped)
            {
                PlaceDisplayWhileGrasp(wantedPosition, wantedRotation);
            }
            else
            {
                PlaceDisplayIdle(wantedPosition, wantedRotation);
            }
        }

        void PlaceDisplayWhileGrasp(Vector3 targetPosition, Quaternion targetRotation)
        {
            // Both factors clamp at 1, so a high rate or a long frame moves straight to the
            // target; the 0.05 lift is along the label's own up axis.
            float SmoothedTime = Mathf.Min(1, this.SmoothCounterGrasping * Time.deltaTime);
            float RotationSmoothedTime = Mathf.Min(1, this.SmoothCounterRotation * Time.deltaTime);

            transform.position = Vector3.Lerp(transform.position, targetPosition + transform.up * 0.05f, SmoothedTime);
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, RotationSmoothedTime);
        }

        void PlaceDisplayIdle(Vector3 targetPosition, Quaternion targetRotation)
        {
            // Same as PlaceDisplayWhileGrasp but with the idle position rate.
            float SmoothedTime = Mathf.Min(1, this.SmoothCounterIdle * Time.deltaTime);
            float RotationSmoothedTime = Mathf.Min(1, this.SmoothCounterRotation * Time.deltaTime);

            transform.position = Vector3.Lerp(transform.position, targetPosition + transform.up * 0.05f, SmoothedTime);
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, RotationSmoothedTime);
        }

        void AutoSizeDisplay()
        {
            // Text length in characters is compared with the plane width in hundredths (x scale ×
            // 100, truncated). The plane grows or shrinks by 0.005 per frame, one hundredth every
            // two frames, and rests only at width length + 6, e.g. 13 for a seven-character text,
            // the single integer between length + 5.5 and length + 6.
            float displaySize = DistanceDisplay1.text.Length;
            int planeSize = (int)(DisplayPlane.localScale.x * 100);

            if (displaySize + 5.5f > planeSize)
            {
                DisplayPlane.localScale += Vector3.right * 0.005f;
                return;

            }
            else if (displaySize + 6 < planeSize)
            {
                DisplayPlane.localScale -= Vector3.right * 0.005f;
                return;
            }
            else
            {
                return;
            }

        }

        #endregion
    }
}
