using MellaRix.Rendering;
using MellaRix.Tools.DesktopMovement;
using MellaRix.Tools.Materials;
using UnityEngine;

namespace MellaRix.Tools
{
    /// <summary>
    /// Gizmo behaviour
    /// </summary>
    public class MovementDisplayGizmo : MonoBehaviour
    {
        /// <summary>
        /// width of the lines
        /// </summary>
        public float LineWidth = 0.005f;
        /// <summary>
        /// material of the X axis
        /// </summary>
        private Material _axisXMaterial;
        /// <summary>
        /// material of the Y axis
        /// </summary>
        private Material _axisYMaterial;
        /// <summary>
        /// material of the Z axis
        /// </summary>
        private Material _axisZMaterial;
        /// <summary>
        /// if the display should be suppressed
        /// </summary>
        [Header("Parameters")]
        public bool SuppressDisplay = false;
        /// <summary>
        /// prefab for display
        /// </summary>
        private GameObject _displayPrefab;
        /// <summary>
        /// the display component
        /// </summary>
        private MovementDisplay _display;

        /// <summary>
        /// if the line display is instantiated
        /// </summary>
        private bool _isLineRendererCreated = false;

        /// <summary>
        /// x axis display
        /// </summary>
        private LineRenderer _lineRendererX;
        /// <summary>
        /// y axis display
        /// </summary>
        private LineRenderer _lineRendererY;
        /// <summary>
        /// z axis display
        /// </summary>
        private LineRenderer _lineRendererZ;
        /// <summary>
        /// reference to the DesktopMovementManager
        /// </summary>
        private DesktopMovementManager _manager;
        /// <summary>
        /// if movement is in use
        /// </summary>
        public bool IsInUse { get; private set; }

        /// <summary>
        /// Unity start, loading of materials
        /// </summary>
        private void Start()
        {
            // Materials are fetched here as well as in CreateDummy, because Instantiate can run
            // before Start and the line renderers would then be built without materials.
            InitializeMaterials();
        }

        /// <summary>
        /// load the materials
        /// </summary>
        private void InitializeMaterials()
        {
            // InitializeLocal is called before any material is read, so the three line materials
            // exist before they are assigned.
            Singleton<ToolsMaterialsManager>.Instance.InitializeLocal();
            _axisXMaterial = Singleton<ToolsMaterialsManager>.Instance.XLineMaterial;
            _axisYMaterial = Singleton<ToolsMaterialsManager>.Instance.YLineMaterial;
            _axisZMaterial = Singleton<ToolsMaterialsManager>.Instance.ZLineMaterial;
        }

        /// <summary>
        /// instantiate this component, register events of the manager
        /// </summary>
        /// <param name="manager"></param>
        public void Instantiate(DesktopMovementManager manager)
        {
            _manager = manager;
            // Beginning a rotation hides the offset lines the same way ending a move does, so only
            // translation shows the X, Y, Z readout.
            manager.OnMoveBegin += MoveBegin;
            manager.OnRotationBegin += MoveEnd;
            manager.OnMoveEnd += MoveEnd;
            manager.OnStay += Stay;
            // The line renderers must exist before the display, since Deactivate and UpdateGizmo
            // read them once _isLineRendererCreated is set.
            CreateDummy();
            // Resources.Load returns null when no "Display" prefab is found, and Instantiate then
            // throws, so the display never exists.
            GameObject displayObject = Instantiate(Resources.Load("Display") as GameObject);
            _display = displayObject.GetComponent<MovementDisplay>();
            _display.transform.SetParent(transform);
            _display.Deactivate();
        }

        /// <summary>
        /// on the side of manager, stay called
        /// </summary>
        private void Stay()
        {
            UpdateGizmo();
        }

        /// <summary>
        /// on the side of manager, move end called
        /// </summary>
        private void MoveEnd()
        {
            // MoveEnd can fire before Instantiate has created the display, hence the null check.
            if (_display != null)
            {
                _display.Deactivate();
            }
            Deactivate();
        }

        /// <summary>
        /// on the side ofmanager, move begin called
        /// </summary>
        private void MoveBegin()
        {
            if (_display != null)
            {
                _display.Activate();
            }
            Activate();
        }

        /// <summary>
        /// creates the dependencies of the child gameobjects
        /// </summary>
        private void CreateDummy()
        {
            // This covers Instantiate running before Start, when the material fields are still
            // null.
            if (_axisXMaterial == null || _axisYMaterial == null || _axisZMaterial == null)
            {
                InitializeMaterials();
            }

            _lineRendererX = CreateLineRenderer("LineX", _axisXMaterial, LineWidth);
            _lineRendererY = CreateLineRenderer("LineY", _axisYMaterial, LineWidth);
            _lineRendererZ = CreateLineRenderer("LineZ", _axisZMaterial, LineWidth);
            // This flag guards every later use of the three renderers, so it is set only after all
            // of them exist.
            _isLineRendererCreated = true;
        }

        /// <summary>
        /// creates a new line renderer element
        /// </summary>
        /// <param name="name"></param>
        /// <param name="material"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        private LineRenderer CreateLineRenderer(string name, Material material, float width)
        {
            GameObject axis = new GameObject(name);
            axis.transform.SetParent(transform);
            LineRenderer lineRenderer = axis.AddComponent<LineRenderer>();
            lineRenderer.material = material;
            lineRenderer.startWidth = width;
            lineRenderer.endWidth = width;
            // There are two points per line, a start and an end, which UpdateLineRenderers sets
            // each frame.
            lineRenderer.positionCount = 2;
            lineRenderer.enabled = false;
            return lineRenderer;
        }

        /// <summary>
        /// update this component is the side of the line renderers
        /// </summary>
        private void UpdateGizmo()
        {
            // Without renderers nothing can be drawn, so the gizmo is marked as not in use.
            if (!_isLineRendererCreated)
            {
                Deactivate();
                return;
            }

            if (!IsInUse)
            {
                return;
            }

            if (!_lineRendererX.enabled)
            {
                _lineRendererX.enabled = true;
            }

            if (!_lineRendererY.enabled)
            {
                _lineRendererY.enabled = true;
            }

            if (!_lineRendererZ.enabled)
            {
                _lineRendererZ.enabled = true;
            }

            // With suppression on, the readout is told to stay hidden, but it is not deactivated
            // here.
            if (SuppressDisplay)
            {
                _display.SuppressDisplay = true;
            }
            else
            {
                _display.Activate();
            }

            // This reads _manager, while the start position in UpdateLineRenderers comes from the
            // DesktopMovementManager singleton. Both are expected to be the same manager.
            UpdateLineRenderers(_manager.MovementObject.transform.position);
        }

        /// <summary>
        /// activate
        /// </summary>
        private void Activate()
        {
            IsInUse = true;
            UpdateGizmo();
        }

        /// <summary>
        /// deactivate
        /// </summary>
        private void Deactivate()
        {
            IsInUse = false;
            if (!_isLineRendererCreated)
            {
                return;
            }

            if (_lineRendererX.enabled)
            {
                _lineRendererX.enabled = false;
            }

            if (_lineRendererY.enabled)
            {
                _lineRendererY.enabled = false;
            }

            if (_lineRendererZ.enabled)
            {
                _lineRendererZ.enabled = false;
            }

            _display.Deactivate();
        }

        /// <summary>
        /// update the line rendered and display component
        /// </summary>
        /// <param name="actual"></param>
        private void UpdateLineRenderers(Vector3 actual)
        {
            _lineRendererX.enabled = true;
            _lineRendererZ.enabled = true;
            _lineRendererY.enabled = true;

            Vector3 startPosition = Singleton<DesktopMovementManager>.Instance.MovementObject.StartPosition;
            // deltaCenter points from the current position back to the start. For start (0,0,0)
            // and actual (2,1,3) it is (-2,-1,-3).
            Vector3 deltaCenter = startPosition - actual;

            // The lines form a staircase: X runs from the start, Y continues from X's end, and Z
            // from Y's end. The path therefore ends exactly at actual. With the example numbers,
            // xValue is (2,0,0), yValue is (2,1,0) and zValue is (2,1,3).
            Vector3 xValue = startPosition - (Vector3.right * deltaCenter.x);
            _lineRendererX.SetPosition(0, startPosition);
            _lineRendererX.SetPosition(1, xValue);

            Vector3 yValue = xValue - (Vector3.up * deltaCenter.y);
            _lineRendererY.SetPosition(0, xValue);
            _lineRendererY.SetPosition(1, yValue);

            Vector3 zValue = yValue - (Vector3.forward * deltaCenter.z);
            _lineRendererZ.SetPosition(0, yValue);
            _lineRendererZ.SetPosition(1, zValue);

            // The largest extent of the selection bounds sets how far the text is pulled toward
            // the camera.
            float length = CalculateLineLength();
            float distance = Vector3.Magnitude(Singleton<CameraManager>.Instance.Active.transform.position - actual);
            Vector3 textPosition;
            // When the camera is within 1.3 times that length of the object, the text stays on the
            // object, so it is never moved past or behind the camera.
            if (length * 1.3f > distance)
            {
                textPosition = actual;
            }
            else
            {
                // Otherwise the text moves by length toward the camera. For length 0.5 at distance
                // 10, it sits 0.5 units nearer the camera.
                textPosition = actual + ((actual - Singleton<CameraManager>.Instance.Active.transform.position).normalized * -length);
            }

            if (!SuppressDisplay)
            {
                if (!_display.gameObject.activeSelf)
                {
                    _display.gameObject.SetActive(true);
                }

                // deltaCenter is written as start minus current, so the shown offsets carry the
                // opposite sign of the movement.
                _display.WriteXYZText(textPosition, deltaCenter, -1);
            }
        }

        /// <summary>
        /// Calculate the length of the line
        /// </summary>
        /// <returns></returns>
        private float CalculateLineLength()
        {
            // This returns the largest of the three extents, and half-size values on ties. For
            // extents (1,3,2) it returns 3.
            Vector3 extents = _manager.SelectionBounds.extents;
            float length;
            if (extents.x > extents.y)
            {
                if (extents.z > extents.x)
                {
                    length = extents.z;
                }

                else
                {
                    length = extents.x;
                }
            }
            else
            {
                if (extents.y < extents.z)
                {
                    length = extents.z;
                }
                else
                {
                    length = extents.y;
                }
            }
            return length;
        }
    }
}
