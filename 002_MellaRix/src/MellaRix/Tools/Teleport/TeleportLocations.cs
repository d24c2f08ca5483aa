/*
 * Keeps the scene's teleport points, their floor planes and direction gauges, and the first
 * imported assembly's stored point list in step. After a CAD import succeeds, the first assembly's
 * stored points are read, the assembly lists are emptied, and each point is rebuilt through the
 * CreatingTeleportLocation overloads. Every creation path ends in AddTeleportLocation and a
 * network sync call. New points also come from a desktop click on a near-level surface, from the
 * mouse position or from the active camera, and tool manager events toggle editing, re-apply
 * changed points and remove points. Initialize must run before any point is created, because it
 * sets the sync object, the manager, the prefabs and the gauge parent.
 */
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Import;
using MellaRix.DesktopMode;
using MellaRix.Rendering;
using MellaRix.Tools.TeleportPoints;
using MellaRix.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Tools.Teleport
{
    public class TeleportLocations : MonoBehaviour
    {
        /// <summary>
        /// Filled only by GetTeleportPoints, which rebuilds it from the current point names.
        /// </summary>
        public List<string> tp = new List<string>();

        /// <summary>
        /// Largest angle in degrees between a clicked surface's normal and world up at which a
        /// click still creates a point.
        /// </summary>
        private float _deviantOrientation = 5f;

        private SynchronizeTeleportLocations _sync;
        private readonly string PREFIX_NAME = "TP - ";
        /// <summary>
        /// Scratch value for GetTeleportName, reset at the start of every call.
        /// </summary>
        private int _nameCount;

        /// <summary>
        /// Point IDs in creation order; an ID is added for every created point and removed together
        /// with the point.
        /// </summary>
        public List<Guid> TeleportPoints = new List<Guid>();

        /// <summary>
        /// Point ID to runtime point; GetTeleportPoints, GetTeleportPoint and GetTeleportName all
        /// read from here.
        /// </summary>
        private Dictionary<Guid, PointTeleport> _teleportPoints = new Dictionary<Guid, PointTeleport>();
        /// <summary>
        /// Point ID to data model copy; these values are what UpdateInternalAssemblyTree writes
        /// into the assembly.
        /// </summary>
        private Dictionary<Guid, InternalTeleportPoint> _internalTeleportPoints = new Dictionary<Guid, InternalTeleportPoint>();

        /// <summary>
        /// Point ID to the direction gauge object shown for that point.
        /// </summary>
        private Dictionary<Guid, GameObject> _pointsObject = new Dictionary<Guid, GameObject>();
        /// <summary>
        /// Keyed by the PointTeleport object rather than its ID, so lookups need the same instance
        /// that created the plane.
        /// </summary>
        public Dictionary<PointTeleport, TeleportPlane> TeleportPlanes = new Dictionary<PointTeleport, TeleportPlane>();

        private TeleportToolManager _teleportToolManager;
        private ISceneScript _iScene;
        private GameObject _teleportLocationsDirectionGauge;
        private GameObject _teleportPlaneGauge;

        private AssemblyTreeScript _assemblyTree;
        private InternalAssemblyTree _internalAssemblyTree;

        /// <summary>
        /// Parent of all direction gauges; EditTeleportPoint sets its active state, so gauges are
        /// shown only while editing.
        /// </summary>
        private Transform _parenTransform;

        private PointTeleport _currentTeleportPoint;

        public PointTeleport CurrentTeleportPoint {
            get
            {
                return _currentTeleportPoint;
            }
        }
        public bool IsEnabled { get; private set; }

        /// <summary>
        /// Subscribes in Awake, so imports and desktop clicks can reach this object before
        /// Initialize has run.
        /// </summary>
        private void Awake()
        {
            ModelImportBase.Instance.OnImportSucceed += CADImportSucceed;
            DesktopInputManager.Instance.OnObjectSelect += TeleportLocationSelected;
            _teleportPoints = new Dictionary<Guid, PointTeleport>();
        }

        /// <summary>
        /// OnNewLocations is subscribed on the manager singleton, while the other three events use
        /// the manager that is passed in.
        /// </summary>
        public void Initialize(TeleportToolManager teleportToolManager, SynchronizeTeleportLocations sync)
        {
            _sync = sync;
            _teleportToolManager = teleportToolManager;
            _teleportToolManager.OnEditTeleportPoint += EditTeleportPoint;
            _teleportToolManager.ChangeTeleportPoint += TeleportPointChange;
            _teleportToolManager.OnRemoveTeleportPoint += RemoveTeleportPoint;
            TeleportToolManager.Instance.OnNewLocations += ChangeTeleportPoint;

            // The parent must exist before any gauge is instantiated under it, and the prefabs
            // must be loaded before any point is created.
            CreateParentObject();
            CreatePointEffect();
        }

        private void CreatePointEffect()
        {
            _teleportLocationsDirectionGauge = Resources.Load("TeleportLocationsDirectionGauge") as GameObject;
            // A missing prefab is only logged, and later Instantiate calls then receive null.
            if (_teleportLocationsDirectionGauge == null)
            {
                CCLogger.LogError("The requested prefabs ( TeleportLocationsDirectionGauge ) does not exist.");
            }

            _teleportPlaneGauge = Resources.Load("TeleportPlane") as GameObject;
            if (_teleportPlaneGauge == null)
            {
                CCLogger.LogError("The requested prefabs ( TeleportPlane ) does not exist.");
            }
        }

        private void ChangeTeleportPoint(PointTeleport currentTeleportPoint)
        {
            _currentTeleportPoint = currentTeleportPoint;
        }

        private void CreateParentObject()
        {
            GameObject go = new GameObject("Teleport Locations Gauge");
            _parenTransform = go.transform;
            _parenTransform.SetParent(transform);
            _parenTransform.localPosition = Vector3.zero;
            _parenTransform.localRotation = Quaternion.identity;
            _parenTransform.localScale = Vector3.one;
            // Starts inactive, so gauges stay hidden until EditTeleportPoint(true).
            go.SetActive(false);
        }

        private void EditTeleportPoint(bool onEnable)
        {
            IsEnabled = onEnable;
            _parenTransform.gameObject.SetActive(onEnable);
        }

        private void TeleportLocationSelected(List<RaycastHit> selections)
        {
            // Clicks create points only while editing is on.
            if(!IsEnabled)
            {
                return;
            }

            // Only the first hit is used, so the list must not be empty.
            RaycastHit hit = selections[0];

            if (UserPermissions.Teleportable(hit))
            {
                return;
            }

            // Rejects sloped surfaces: a floor normal of (0,1,0) gives 0 degrees and passes, while
            // a 10 degree ramp exceeds the 5 degree limit and is ignored.
            if (Vector3.Angle(Vector3.up, hit.normal) > _deviantOrientation)
            {
                return;
            }

            // Keeps only the camera's yaw, so the new point faces the view direction but stays
            // upright.
            Quaternion currentHMDRotation = Quaternion.Euler(
                0f,
                MainCamera<PCCamera>.Instance.transform.rotation.eulerAngles.y,
                0f
            );

            CreatingTeleportLocation(hit.point, currentHMDRotation);
        }

        public void CreateTeleportationPointInFrontOfCamera()
        {
            // Acts only while the teleport points selection page is open.
            if (MainMenuManager.Instance.IsCurrentPage(ScreenPages.TeleportPointsSelection))
            {
                Quaternion currentHMDRotation = Quaternion.Euler(
                0f,
                MainCamera<PCCamera>.Instance.transform.rotation.eulerAngles.y,
                0f
                );

                float _distance = 1f;

                // Takes the point on the near clip plane under the mouse and pushes it 1 unit
                // along the camera's forward direction.
                Vector3 mousePos = Input.mousePosition;
                mousePos.z = Camera.main.nearClipPlane;
                Vector3 worldPosition = Camera.main.ScreenToWorldPoint(mousePos) + Camera.main.transform.forward * _distance;

                // A point below the floor is lifted to y = 0.
                if (worldPosition.y < 0f)
                {
                    worldPosition = new Vector3(worldPosition.x, 0f, worldPosition.z);
                }

                CreatingTeleportLocation(worldPosition, currentHMDRotation);
            }
        }

        public List<PointTeleport> GetTeleportPoints()
        {
            var teleportPoints = new List<PointTeleport>();

            // Rebuilds the name list as a side effect, in the same order as the returned points.
            tp = new List<string>();
            foreach (KeyValuePair<Guid, PointTeleport> teleport in _teleportPoints)
            {
                teleportPoints.Add(teleport.Value);
                tp.Add(teleport.Value.Name);
            }
            return teleportPoints;
        }

        public PointTeleport GetTeleportPoint(Guid pointID)
        {
            // Unknown IDs return null instead of throwing.
            if (_teleportPoints.ContainsKey(pointID))
            {
                return _teleportPoints[pointID];
            }
            return null;
        }

        private void CADImportSucceed(ISceneScript iScene)
        {
            _iScene = iScene;
            // The previous model's tree is dropped first; FindTeleportLocation sets it again from
            // the new scene's first assembly.
            _internalAssemblyTree = null;
            _assemblyTree = null;
            ClearEnvironment();
            FindTeleportLocation();
        }

        private InternalAssemblyTree GetInternalAssemblyTree(AssemblyTreeScript assembly)
        {
            // Looks up the data model tree by the script's AssemblyID; a miss is logged and null
            // is returned.
            InternalAssemblyTree iAssembly = DataManager.Instance.GetFactory().GetById<InternalAssemblyTree>(assembly.AssemblyID);
            if (iAssembly == null)
            {
                CCLogger.LogError(string.Format("The requested InternalAssemblyTree does not exist."));
            }
            return iAssembly;
        }

        private void FindTeleportLocation()
        {
            List<InternalTeleportPoint> internalTeleportPoints = new List<InternalTeleportPoint>();

            // Only the first assembly's stored points are collected, with duplicates dropped, and
            // the assembly lists are emptied inside this loop.
            for (int i = 0; i < _iScene.Assemblies.Count; i++)
            {
                InternalAssemblyTree assemblyInternal = GetInternalAssemblyTree(_iScene.Assemblies[i] as AssemblyTreeScript);

                if (i == 0)
                {
                    // The first assembly becomes the tree that UpdateInternalAssemblyTree writes
                    // back into.
                    _internalAssemblyTree = assemblyInternal;

                    if (assemblyInternal.TeleportPoints == null || assemblyInternal.TeleportPoints.Count <= 0)
                    {
                        continue;
                    }

                    foreach (InternalTeleportPoint intTP in assemblyInternal.TeleportPoints)
                    {
                        if (!internalTeleportPoints.Contains(intTP))
                        {
                            internalTeleportPoints.Add(intTP);
                        }
                    }
                }

                ClearAssemblyInternalTeleportationPoint(assemblyInternal);
            }

            // Recreating each point re-adds it to _internalTeleportPoints, which refills the first
            // assembly's emptied list with the same IDs, names and poses.
            foreach (InternalTeleportPoint internalTP in internalTeleportPoints)
            {
                CreatingTeleportLocation(internalTP);
            }
        }

        public void ClearAssemblyInternalTeleportationPoint(InternalAssemblyTree assemblyInternal)
        {
             // Clears the existing list before assigning a fresh one, so any other holder of the
             // old list also sees it empty.
             assemblyInternal.TeleportPoints.Clear();
             assemblyInternal.TeleportPoints = new List<InternalTeleportPoint>();
        }

        /// <summary>
        /// Destroys every gauge and plane and empties all local collections; the assembly's stored
        /// list is left as it is.
        /// </summary>
        public void ClearEnvironment()
        {
            _internalTeleportPoints.Clear();

            if (_pointsObject != null)
            {
                foreach (KeyValuePair<Guid, GameObject> pointObject in _pointsObject)
                {
                    DestroyImmediate(pointObject.Value);
                }
            }

            if (TeleportPlanes != null)
            {
                foreach (KeyValuePair<PointTeleport, TeleportPlane> teleportPlane in new Dictionary<PointTeleport, TeleportPlane>(TeleportPlanes))
                {
                    DestroyImmediate(teleportPlane.Value.gameObject);
                }
            }

            TeleportPlanes.Clear();
            _pointsObject.Clear();
            _teleportPoints.Clear();
            TeleportPoints.Clear();
        }

        public Guid CreatePointIDs()
        {
            return Guid.NewGuid();
        }

        /// <summary>
        /// Returns one more than the highest trailing number among names that contain the prefix,
        /// or 0 when none match. For names "TP -  0" and "TP -  2" the last parts parse to 0 and 2,
        /// so it returns 3; gaps below the highest number are not reused.
        /// </summary>
        private int GetTeleportName()
        {
            _nameCount = 0;
            foreach (KeyValuePair<Guid, PointTeleport> teleportPoint in _teleportPoints)
            {
                if (teleportPoint.Value.Name.Contains(PREFIX_NAME))
                {
                    string[] splitName = teleportPoint.Value.Name.Split(' ');
                    if(splitName != null || splitName.Length != 0)
                    {
                        // Names whose last space-separated part is not a number, for example after
                        // a user renames a point to "TP - A", are skipped.
                        int idx;
                        if (int.TryParse(splitName[splitName.Length - 1], out idx) && _nameCount <= idx)
                            _nameCount = idx + 1;
                    }
                }
            }
            return _nameCount;
        }

        /// <summary>
        /// Places the point on the floor (y = 0) under the active camera, facing the camera's yaw.
        /// </summary>
        public void AddTeleportationPoint()
        {
            Transform transformCamera = CameraManager.Instance.Active.transform;

            Vector3 worldPosition = new Vector3(
                 transformCamera.position.x,
                 0f,
                 transformCamera.position.z
                );

            Quaternion rotation = Quaternion.Euler(
                0f,
                transformCamera.rotation.eulerAngles.y,
                0f
                );

            CreatingTeleportLocation(worldPosition, rotation);
        }

        private PointTeleport CreatingTeleportLocation(Vector3 position, Quaternion rotation)
        {
            // Prefix "TP - " plus a space plus 3 gives "TP -  3"; its last space-separated part is
            // "3", which GetTeleportName parses back.
            string name = PREFIX_NAME + " " + GetTeleportName().ToString();
            return CreatingTeleportLocation(name, position, rotation);
        }

        private PointTeleport CreatingTeleportLocation(string name, Vector3 position, Quaternion rotation)
        {
            return CreatingTeleportLocation(CreatePointIDs(), name, position, rotation);
        }

        /// <summary>
        /// Rebuilds a stored point with its saved ID, name and pose; a null input returns null and
        /// creates nothing.
        /// </summary>
        private PointTeleport CreatingTeleportLocation(InternalTeleportPoint internalTeleportPoint)
        {
            if (internalTeleportPoint == null)
            {
                return null;
            }

            Guid assemblyID = internalTeleportPoint.PointID;
            string name = internalTeleportPoint.Name;
            
            Vector3 position = internalTeleportPoint.Transformation.GetPosition();
            Quaternion rotation = internalTeleportPoint.Transformation.GetRotation();

            return CreatingTeleportLocation(assemblyID, name, position, rotation);
        }

        /// <summary>
        /// Every creation path ends here: the ID is recorded, the point is built and added to the
        /// scene, and the network sync is told it exists (true).
        /// </summary>
        private PointTeleport CreatingTeleportLocation(Guid assemblyID, string name, Vector3 position, Quaternion rotation)
        {
            TeleportPoints.Add(assemblyID);
            PointTeleport teleportPoint = new PointTeleport(assemblyID, name, position, rotation);
            AddTeleportLocation(teleportPoint);
            _sync.NetworkTeleportLocation(teleportPoint, true);
            return teleportPoint; 
        }

        /// <summary>
        /// Re-applies an edited point: AddTeleportLocation updates existing entries in place, moves
        /// the plane and rebuilds the gauge, and then the change is synced. Unknown IDs are
        /// ignored.
        /// </summary>
        private void TeleportPointChange(Guid pointID)
        {
            if (_teleportPoints.ContainsKey(pointID))
            {
                AddTeleportLocation(_teleportPoints[pointID]);
                _sync.NetworkTeleportLocation(_teleportPoints[pointID], true);
            }
        }

        /// <summary>
        /// Used for both new and changed points. The data model entry is written first so the
        /// assembly list matches, then the plane and lookup are updated; the gauge is always
        /// destroyed and recreated so it shows the current pose and name.
        /// </summary>
        public void AddTeleportLocation(PointTeleport teleportPoint)
        {
            AddInternalTeleportPoint(teleportPoint);
            CreateTeleportPlane(teleportPoint);
            AddTeleportPoint(teleportPoint);

            if (_pointsObject.ContainsKey(teleportPoint.PointID))
            {
                DestroyImmediate(_pointsObject[teleportPoint.PointID]);
                _pointsObject.Remove(teleportPoint.PointID);
            }

            GameObject direction = CreateTeleportLocationsDirectionGauge(teleportPoint);
            _pointsObject.Add(teleportPoint.PointID, direction);
        }

        private void CreateTeleportPlane(PointTeleport teleportPoint)
        {
            if (TeleportPlanes.ContainsKey(teleportPoint))
            {
                // An existing plane is only moved; its object name is not updated.
                TeleportPlanes[teleportPoint].transform.SetPositionAndRotation(teleportPoint.Position, Quaternion.identity);
                return;
            }

            // Instantiated under the gauge parent and then moved under the tool manager, so the
            // plane is not hidden when EditTeleportPoint deactivates the gauge parent. Its
            // rotation stays identity, so it lies flat whatever the point's yaw.
            GameObject newObject = Instantiate(_teleportPlaneGauge, teleportPoint.Position, Quaternion.identity, _parenTransform);
            newObject.name = teleportPoint.Name + "_Plane";
            newObject.transform.SetParent(_teleportToolManager.transform);

            TeleportPlane teleportPlane = newObject.GetComponent<TeleportPlane>();
            teleportPlane.Initialize(this, false);

            TeleportPlanes.Add(teleportPoint, teleportPlane);
        }

        /// <summary>
        /// Shows or hides only the current point's plane, and does nothing when there are no planes
        /// or no current point.
        /// </summary>
        public void PlaneVisible(bool enable)
        {
            if (TeleportPlanes.Count <= 0)
            {
                return;
            }
            if(_currentTeleportPoint == null)
            {
                return;
            }

            // Iterates over a copy, so entries whose plane object has been destroyed, which Unity
            // compares as null, can be removed during the loop.
            foreach (KeyValuePair<PointTeleport, TeleportPlane> teleportPlane in new Dictionary<PointTeleport, TeleportPlane>(TeleportPlanes))
            {
                if(teleportPlane.Value == null)
                {
                    TeleportPlanes.Remove(teleportPlane.Key);
                    continue;
                }
                if (_currentTeleportPoint == teleportPlane.Key)
                {
                    teleportPlane.Value.PlaneVisible(enable);
                }
            }
        }

        private GameObject CreateTeleportLocationsDirectionGauge(PointTeleport teleportPoint)
        {
            // The gauge takes the point's full rotation, unlike the plane, and gets the manager
            // and the point so its handles can edit it.
            GameObject newObject = Instantiate(_teleportLocationsDirectionGauge, teleportPoint.Position, teleportPoint.Rotation, _parenTransform);
            newObject.name = teleportPoint.Name;
            newObject.GetComponent<TeleportPointEnvironmentObject>().Initialize(_teleportToolManager, teleportPoint);
            return newObject;
        }

        private void AddTeleportPoint(PointTeleport teleportPoint)
        {
            if (_teleportPoints.ContainsKey(teleportPoint.PointID))
            {
                _teleportPoints[teleportPoint.PointID] = teleportPoint;
                return;
            }
            _teleportPoints.Add(teleportPoint.PointID, teleportPoint);
        }

        private void AddInternalTeleportPoint(PointTeleport teleportPoint)
        {
            // A new data model object is made on every call and replaces any older one stored for
            // the same ID.
            InternalTeleportPoint internalTeleport = CreatingInternalTeleportPoint(teleportPoint);
            if (_internalTeleportPoints.ContainsKey(teleportPoint.PointID))
            {
                _internalTeleportPoints[teleportPoint.PointID] = internalTeleport;
            }
            else
            {
                _internalTeleportPoints.Add(teleportPoint.PointID, internalTeleport);
            }

            UpdateInternalAssemblyTree();
        }

        /// <summary>
        /// Replaces the tree's list with the current data model points; before an import has set
        /// the tree, this does nothing.
        /// </summary>
        private void UpdateInternalAssemblyTree()
        {
            if (_internalAssemblyTree == null)
            {
                return;
            }
            _internalAssemblyTree.TeleportPoints.Clear();
            _internalAssemblyTree.TeleportPoints = new List<InternalTeleportPoint>();

            foreach (KeyValuePair<Guid, InternalTeleportPoint> internalTeleportPoint in _internalTeleportPoints)
            {
                if (!_internalAssemblyTree.TeleportPoints.Contains(internalTeleportPoint.Value))
                {
                    _internalAssemblyTree.TeleportPoints.Add(internalTeleportPoint.Value);
                }
            }
        }

        /// <summary>
        /// Converts the point to the data model with scale fixed at 1, 1, 1 and the quaternion
        /// stored as x, y, z, w.
        /// </summary>
        private InternalTeleportPoint CreatingInternalTeleportPoint(PointTeleport teleportPoint)
        {
            return  new InternalTeleportPoint(
            teleportPoint.PointID,
            teleportPoint.Name,
            new InternalTransformation(
                new CAD2VR.DataModel.Data.Rendered.InternalVector3(teleportPoint.Position.x, teleportPoint.Position.y, teleportPoint.Position.z),
                new CAD2VR.DataModel.Data.Rendered.InternalVector4(teleportPoint.Rotation.x, teleportPoint.Rotation.y, teleportPoint.Rotation.z, teleportPoint.Rotation.w),
                new CAD2VR.DataModel.Data.Rendered.InternalVector3(1f, 1f, 1f)
                ));
        }

        /// <summary>
        /// Handles the manager's remove event: clears the current point if it is the one being
        /// removed, removes it locally, then syncs the removal (false).
        /// </summary>
        private void RemoveTeleportPoint(PointTeleport teleportPoint)
        {
            if (teleportPoint == _currentTeleportPoint)
            {
                Debug.Log(" RemoveTeleportPoint (teleportPoint == _currentTeleportPoint)");
                _currentTeleportPoint = null;
            }

            RemoveTeleportLocation(teleportPoint);
            _sync.NetworkTeleportLocation(teleportPoint, false);
        }

        /// <summary>
        /// Removes the point from every collection and destroys its objects, checking each
        /// collection separately, so a partly registered point is also handled. No network sync is
        /// sent from here.
        /// </summary>
        public void RemoveTeleportLocation(PointTeleport teleportPoint)
        {
            if (_teleportPoints.ContainsKey(teleportPoint.PointID))
            {
                TeleportPoints.Remove(teleportPoint.PointID);
                _teleportPoints.Remove(teleportPoint.PointID);
            }

            if (_internalTeleportPoints.ContainsKey(teleportPoint.PointID))
            {
                _internalTeleportPoints.Remove(teleportPoint.PointID);
                UpdateInternalAssemblyTree();
            }

            if (_pointsObject.ContainsKey(teleportPoint.PointID))
            {
                DestroyImmediate(_pointsObject[teleportPoint.PointID]);
                _pointsObject.Remove(teleportPoint.PointID);
            }

            if (TeleportPlanes.ContainsKey(teleportPoint))
            {
                // The plane is taken out of the dictionary before its object is destroyed.
                var plane = TeleportPlanes[teleportPoint];
                TeleportPlanes.Remove(teleportPoint);
                DestroyImmediate(plane.gameObject);
            }
        }
    }
}
