/*
 * Shows how far a single pinched target has moved. Three lines trace the offset from the target's
 * bounds center origin to the tool's current center along X, then Y, then Z, and an instantiated
 * PinchMovementDisplay writes that offset as text. Awake builds the hidden line renderers and the
 * display child; UpdateGizmo, also reached through Activate, shows and repositions everything, and
 * Deactivate hides it. The text is pulled toward the active camera by the largest extent of the
 * networked user's target bounds, found through the PhotonView above this object.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Networking;
using MellaRix.ObjectHandling.GizmoScripts;
using MellaRix.Rendering;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Tools.PinchMovement
{
    public class PinchMovementDisplayGizmo : BasePinchGizmo
    {
        public Material AxisXMaterial;
        public Material AxisYMaterial;
        public Material AxisZMaterial;
        public float LineWidth = 0.005F;

        public bool SuppressDisplay;
        public GameObject DisplayPrefab;

        private bool _isActive;
        private PinchMovementDisplay _display;

        private bool _isLineRendererCreated;
        private LineRenderer _lineRendererX;
        private LineRenderer _lineRendererY;
        private LineRenderer _lineRendererZ;

        private PhotonView _photonView;


        public bool IsInUse
        {
            get { return _isActive; }
        }

        private void Awake()
        {
            CreateDummy();

            // DisplayPrefab must carry a PinchMovementDisplay component; the created display is
            // parented under this object.
            _display = Instantiate(DisplayPrefab).GetComponent<PinchMovementDisplay>();
            _display.transform.SetParent(transform);
        }

        private void CreateDummy()
        {
            _lineRendererX = CreateLineRenderer("LineX", AxisXMaterial, LineWidth);
            _lineRendererY = CreateLineRenderer("LineY", AxisYMaterial, LineWidth);
            _lineRendererZ = CreateLineRenderer("LineZ", AxisZMaterial, LineWidth);
            _isLineRendererCreated = true;
        }

        private LineRenderer CreateLineRenderer(string name, Material material, float width)
        {
            var go = new GameObject(name);
            go.transform.SetParent(transform);
            var lineRenderer = go.AddComponent<LineRenderer>();
            lineRenderer.material = material;
            lineRenderer.startWidth = width;
            lineRenderer.endWidth = width;
            lineRenderer.positionCount = 2;
            lineRenderer.enabled = false;
            return lineRenderer;
        }

        public void UpdateGizmo()
        {
            // Exactly one target is required because UpdateLineRenderers reads the first target's
            // origin; zero or several targets hide the gizmo.
            if (_tool == null || _tool.TargetComponents.Count != 1 || !_isLineRendererCreated)
            {
                Deactivate();
                return;
            }

            _isActive = true;
            if (!_lineRendererX.enabled)
                _lineRendererX.enabled = true;
            if (!_lineRendererY.enabled)
                _lineRendererY.enabled = true;
            if (!_lineRendererZ.enabled)
                _lineRendererZ.enabled = true;
            // With SuppressDisplay set, the display is flagged but not activated, and
            // UpdateLineRenderers then writes no text.
            if (SuppressDisplay)
            {
                _display.SuppressDisplay = true;
            }
            else
            {
                _display.SuppressDisplay = false;
                _display.Activate();
            }
            UpdateLineRenderers(_tool.CenterBounds);
        }

        public void Activate()
        {
            UpdateGizmo();
        }

        public void Deactivate()
        {
            _isActive = false;
            // Before the renderers exist, only the active flag is cleared and the display is left
            // untouched.
            if (!_isLineRendererCreated) return;
            if (_lineRendererX.enabled)
                _lineRendererX.enabled = false;
            if (_lineRendererY.enabled)
                _lineRendererY.enabled = false;
            if (_lineRendererZ.enabled)
                _lineRendererZ.enabled = false;

            _display.Deactivate();
        }

        private void UpdateLineRenderers(Vector3 actual)
        {
            _lineRendererX.enabled = true;
            _lineRendererZ.enabled = true;
            _lineRendererY.enabled = true;
            var initial = _tool.TargetComponents[0].GetBoundsCenterOrigin();
            // With initial (0,0,0) and actual (1,2,3), diff is (-1,-2,-3); the X line runs to
            // (1,0,0), the Y line continues to (1,2,0) and the Z line ends at (1,2,3), so the
            // segments end exactly at the current center, and the text shows -diff, which is
            // (1,2,3).
            var diff = initial - actual;

            var anchorX = initial - Vector3.right * diff.x;
            _lineRendererX.SetPosition(0, initial);
            _lineRendererX.SetPosition(1, anchorX);

            var anchorY = anchorX - Vector3.up * diff.y;
            _lineRendererY.SetPosition(0, anchorX);
            _lineRendererY.SetPosition(1, anchorY);

            var anchorZ = anchorY - Vector3.forward * diff.z;
            _lineRendererZ.SetPosition(0, anchorY);
            _lineRendererZ.SetPosition(1, anchorZ);

            var lineLength = CalculateLineLength();
            var distance = Vector3.Magnitude(Singleton<CameraManager>.Instance.Active.transform.position - actual);

            Vector3 pos;
            // If the camera is closer to the center than 1.3 times the line length, the text sits
            // at the center; otherwise it moves lineLength toward the camera. With lineLength 0.5,
            // a camera 0.6 away keeps it at the center because 0.65 > 0.6, while a camera 2 away
            // moves it 0.5 closer. A length of 0 leaves it at the center.
            if (lineLength * 1.3F > distance)
            {
                pos = actual;
            }
            else
            {
                pos = actual + (actual - Singleton<CameraManager>.Instance.Active.transform.position).normalized *
                    -lineLength;
            }

            if (!SuppressDisplay)
            {
                if (!_display.gameObject.activeSelf)
                {
                    _display.gameObject.SetActive(true);
                }
                _display.WriteXYZText(pos, -diff);
            }
        }

        private bool InstantiatePhotonView()
        {
            // Once found in the parents, the PhotonView is cached; until one exists, the search
            // repeats on every call.
            if (_photonView != null)
                return true;
            
            _photonView = gameObject.GetComponentInParent<PhotonView>();
            return _photonView != null;
        }

        private float CalculateLineLength()
        {
            // Stays 0 when there is no PhotonView or no network user for its controlling actor,
            // which keeps the text at the center.
            float res = 0;
            if (!InstantiatePhotonView()) return res;
            
            var user = Singleton<NetworkUserManager>.Instance.GetNetworkUser(_photonView.ControllerActorNr);
            if (user == null) return res;
            var extents = user.MovementState.TargetBounds.extents;
            // Picks the largest extent: (0.2, 0.1, 0.3) takes this branch and returns z, 0.3; when
            // x equals y, the other branch compares y with z.
            if (extents.x > extents.y)
            {
                if (extents.z > extents.x)
                    res = extents.z;
                else
                    res = extents.x;
            }
            else
            {
                if (extents.y < extents.z)
                    res = extents.z;
                else
                    res = extents.y;
            }

            return res;
        }
    }
}
