using MellaRix.Tools.DesktopMovement;
using MellaRix.Tools.Materials;
using UnityEngine;

namespace MellaRix.Tools
{
    /// <summary>
    /// the gizmino line, that is shown when the object is currently transformed
    /// in any direction
    /// </summary>
    public class SnappedAxisGizmoLine : MonoBehaviour
    {
        /// <summary>
        /// width of the lign
        /// </summary>
        public float LineWidth = 0.005f;
        /// <summary>
        /// size of the line
        /// </summary>
        public float LineSize = 1000;
        /// <summary>
        /// if this gizmo object is in use
        /// </summary>
        public bool IsInUse
        {
            get { return _isSnapped; }
        }
        /// <summary>
        /// of the gizmo object is active
        /// </summary>
        private bool _isSnapped;

        /// <summary>
        /// lgibre renderer of this gizmo object
        /// </summary>
        private LineRenderer _lineRenderer;

        /// <summary>
        /// array of the materials of the gizmo object
        /// </summary>
        private Material[] _axisMaterials;

        /// <summary>
        /// manager of the movements
        /// </summary>
        private DesktopMovementManager _manager;
        /// <summary>
        /// material for X axis
        /// </summary>
        private Material _xMaterial;
        /// <summary>
        /// material for Y axis
        /// </summary>
        private Material _yMaterial;
        /// <summary>
        /// material of Z axis
        /// </summary>
        private Material _zMaterial;

        /// <summary>
        /// Start Unity, load material
        /// </summary>
        private void Start()
        {
            // InitializeLocal must run before the source materials are copied.
            Singleton<ToolsMaterialsManager>.Instance.InitializeLocal();
            InstantiateMaterials();
        }

        /// <summary>
        /// Only instantiate
        /// </summary>
        private void InstantiateMaterials()
        {
            // Each material is copied only once, because both Start and Instantiate call this. The
            // copies keep this line's material apart from the shared source.
            if (_xMaterial == null)
            {
                _xMaterial = new Material(Singleton<ToolsMaterialsManager>.Instance.XLineMaterial);
            }

            if (_yMaterial == null)
            {
                _yMaterial = new Material(Singleton<ToolsMaterialsManager>.Instance.YLineMaterial);
            }

            if (_zMaterial == null)
            {
                _zMaterial = new Material(Singleton<ToolsMaterialsManager>.Instance.ZLineMaterial);
            }
        }

        /// <summary>
        /// instantiate this component, register events on the sidef the manager
        /// </summary>
        /// <param name="manager"></param>
        public void Instantiate(DesktopMovementManager manager)
        {
            _manager = manager;
            manager.OnMoveBegin += MoveBegin;
            // Rotation begin and end are treated like move begin and end, so the guide also covers
            // a snapped rotation.
            manager.OnRotationBegin += MoveBegin;
            manager.OnMoveEnd += MoveEnd;
            manager.OnRotationEnd += MoveEnd;
            manager.OnStay += Stay;
            // Materials are created here too, because Instantiate may run before Start and
            // CreateDummy needs _xMaterial.
            InstantiateMaterials();
            CreateDummy();
            // This must follow InstantiateMaterials, or the array would hold nulls.
            CreateMaterials();
        }

        /// <summary>
        /// on side of manager, stay called
        /// </summary>
        private void Stay()
        {
            if (!_manager.SnappedAxis)
            {
                return;
            }
            UpdateGizmo();
        }

        /// <summary>
        /// on side of manager, move begin called
        /// </summary>
        private void MoveBegin()
        {
            if (!_manager.SnappedAxis)
            {
                return;
            }

            // Clearing the flag lets UpdateActiveState switch the line back on at the first Stay
            // after the move begins.
            _isSnapped = false;
        }

        /// <summary>
        /// on side of manager, move end called
        /// </summary>
        private void MoveEnd()
        {
            if (!_manager.SnappedAxis)
            {
                return;
            }
            _isSnapped = false;
            // This assumes CreateDummy has already run, so it needs Instantiate to come first.
            _lineRenderer.transform.gameObject.SetActive(false);
        }

        /// <summary>
        /// instantiates line materials
        /// </summary>
        private void CreateMaterials()
        {
            _axisMaterials = new Material[] { _xMaterial, _yMaterial, _zMaterial };
        }

        /// <summary>
        /// creates the dependencies of thus component, maily line renderer
        /// </summary>
        private void CreateDummy()
        {
            _lineRenderer = CreateLineRenderer("SnappedAxis", _xMaterial, LineWidth);
        }
        /// <summary>
        /// creates a line renderer object, that is inactive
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
            // The line uses local space, so moving and rotating its transform places the guide
            // without recomputing points.
            lineRenderer.useWorldSpace = false;
            // Both ends lie on local X, centered on the origin. A LineSize of 1000 spans 500 units
            // each way.
            lineRenderer.SetPosition(0, Vector3.right * LineSize / 2);
            lineRenderer.SetPosition(1, Vector3.left * LineSize / 2);
            axis.transform.gameObject.SetActive(false);
            return lineRenderer;
        }

        /// <summary>
        /// update this component is the side of the line renderers
        /// </summary>
        private void UpdateGizmo()
        {
            // An Axis value of -1 means no snapped axis. Values 0, 1 and 2 index X, Y and Z and
            // the material array.
            int snapDimension = (int)_manager.MovementObject.Axis;
            UpdateActiveState(snapDimension);
            if (_isSnapped)
            {
                UpdateSnappedAxis(_manager.MovementObject.transform.position, snapDimension);
            }
        }

        /// <summary>
        /// update active state
        /// </summary>
        /// <param name="snapDimension"></param>
        private void UpdateActiveState(int snapDimension)
        {
            // The line is switched on when an axis snaps and off when the snap is released.
            // MoveEnd also turns it off.
            if (snapDimension != -1 && !_isSnapped)
            {
                _isSnapped = true;
                _lineRenderer.transform.gameObject.SetActive(true);
            }
            else if (snapDimension == -1 && _isSnapped)
            {
                _isSnapped = false;
                _lineRenderer.transform.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// update the axis
        /// </summary>
        /// <param name="centerBounds"></param>
        /// <param name="snappedAxis"></param>
        private void UpdateSnappedAxis(Vector3 centerBounds, int snappedAxis)
        {
            Vector3 axisDirection = Vector3.zero;
            // This builds the unit vector for the axis. For example, 1 gives (0,1,0).
            axisDirection[snappedAxis] = 1;

            _lineRenderer.transform.position = centerBounds;
            // The line is rotated from local X onto the snapped axis, so a single renderer serves
            // all three axes.
            _lineRenderer.transform.rotation = Quaternion.FromToRotation(Vector3.right, axisDirection);
            // The axis index must be 0 to 2, or the array access throws.
            _lineRenderer.sharedMaterial = _axisMaterials[snappedAxis];
        }
    }
}
