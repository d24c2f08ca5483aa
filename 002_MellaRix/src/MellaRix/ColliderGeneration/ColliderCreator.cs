/*
 * Generates detailed convex-hull colliders for imported meshes in the background and switches the
 * scene between those hulls and the per-mesh bounding boxes. After an import succeeds, one
 * long-running coroutine takes meshes from the ObjectPrioritizer queue. ColliderDetector instances
 * under the VR camera, and on non-Android builds also the PC camera, fill that queue. Each mesh
 * either reuses hulls already stored on its InternalMesh or runs the shared VHACD ColliderComputer
 * with a hull budget scaled by its volume, and the hulls go to UnityColliderBuilder.
 * OnColliderCreated and the notify/remove helpers keep each ComponentScript's collider set, its
 * ancestors' sets and any InteractionBehaviour in step with the active collider kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CAD2VR.UnityExport.Colliders;
using CAD2VR.UnityExport.ObjectScripts;
using CAD2VR.UnityExport;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.Collider;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.VHACD;
using Leap.Unity.Interaction;
using System.Linq;
using UnityEngine.Events;
using VHACD_Sharp;
using MellaRix.UI;
using MellaRix.Data.Import;
using MellaRix.LayerManagement;
using MellaRix.Tools.Isolated;

namespace MellaRix.ColliderGeneration
{
    /// <summary>
    /// Needs an ObjectPrioritizer on the same object, because Start reads it and both detectors
    /// feed their results into it.
    /// </summary>
    [RequireComponent(typeof(ObjectPrioritizer))]
    public class ColliderCreator : MonoBehaviour
    {
        /// <summary>
        /// Selects which collider kind is enabled: the computed convex hulls, or the single
        /// bounding box of each mesh.
        /// </summary>
        public enum ColliderMode
        {
            MeshCollider,
            BoxCollider
        }
        // scene
        public GameObject colliderDetectorPrefab;

        /// <summary>
        /// When true, every mesh that receives generated colliders has all its material slots
        /// replaced by one green copy of its first material.
        /// </summary>
        public bool colorizeConverted = false;

        /// <summary>
        /// One worker is shared by all meshes, and only the generator loop drives it, one mesh
        /// after another. It stays null when the native library is missing, and GenerateColliders
        /// then exits without computing anything.
        /// </summary>
        private CAD2VR.CADImport.VHACD.ColliderComputer _worker;
        private ObjectPrioritizer _prioritizer;
        /// <summary>
        /// Mesh the worker is busy with; CheckFinished stops watching once this changes, and it is
        /// cleared after the worker finishes.
        /// </summary>
        private MeshScript _currentMesh;
        private ColliderMode _currentMode = ColliderMode.MeshCollider;
        /// <summary>
        /// Running mode-switch coroutine. It is stopped when the mode changes again, and the switch
        /// coroutine sets it back to null when it completes.
        /// </summary>
        private Coroutine _currentCoroutine;
        /// <summary>
        /// Handle of the endless generator loop; while it is non-null, further imports do not start
        /// a second loop.
        /// </summary>
        private Coroutine _generator = null;

        public void Start()
        {
            // If the native VHACD library cannot be loaded, every main menu shows a warning page
            // and _worker stays null.
            try
            {
                _worker = new CAD2VR.CADImport.VHACD.ColliderComputer();
            }
            catch (DllNotFoundException)
            {
                // Only Editor
                var posMenus = Singleton<MainMenuManager>.Instance.GetPossibleMenus();
                foreach (MainMenu mainMenu in posMenus)
                {
                    mainMenu.Screen.OpenPage(Singleton<Localization.LocalizationManager>.Instance.Messages.H_DEFAULT_ERROR,
                    Singleton<Localization.LocalizationManager>.Instance.Messages.VHACD_NOT_FOUND, PageStyle.Warning, false);
                }
            }
            // Must be fetched before the detectors are created, because they bind
            // _prioritizer.AddMeshes as their listener.
            _prioritizer = GetComponent<ObjectPrioritizer>();

            // Android gets only the VR camera detector; other platforms get one under each camera,
            // so meshes near either view are queued.
            if (UserPermissions.IsAndroid)
            {
                InitializeDetectorVR();
            }
            else
            {
                InitializeDetectorVR();
                InitializeDetectorPC();
            }

            // Every successful import calls this, but StartGenerateColliders returns at once while
            // the loop already runs.
            Singleton<ModelImportBase>.Instance.OnImportSucceed += (x) => { ImportSucceed(x); };

            // Colliders built by UnityColliderBuilder are reported here so they can be registered
            // and added to the component collider sets.
            UnityColliderBuilder.OnCreateCollider.AddListener(OnColliderCreated);
        }

        private void ImportSucceed(ISceneScript x)
        {
            StartGenerateColliders();
        }

        private void StartGenerateColliders()
        {
            if (_generator != null)
            {
                return;
            }

            _generator = StartCoroutine(GenerateColliders());
        }

        /// <summary>
        /// The mode also decides what CreateMeshColliders and OnColliderCreated do with colliders
        /// built later. A real change stops any unfinished switch and restarts the walk over the
        /// whole scene root.
        /// </summary>
        public void SetColliderMode(ColliderMode newMode)
        {
            if (newMode == _currentMode)
            {
                return;
            }
            _currentMode = newMode;

            if (_currentCoroutine != null)
            {
                StopCoroutine(_currentCoroutine);
            }

            SceneScript scene = Singleton<UnityObjectManager>.Instance.SceneRoot;
            Coroutine newCo;
            if (newMode == ColliderMode.BoxCollider)
            {
                newCo = StartCoroutine(InternalUseBoxColliders(scene));
            }
            else
            {
                newCo = StartCoroutine(InternalUseMeshColliders(scene));
            }

            _currentCoroutine = newCo;
        }

        /// <summary>
        /// Parents a detector to the VR camera, 0.2 units below it, so it moves with the view; its
        /// detections are queued in the prioritizer.
        /// </summary>
        private void InitializeDetectorVR()
        {
            Transform camTrans = Singleton<MainCamera<VRCamera>>.Instance.transform;

            GameObject obj = Instantiate(colliderDetectorPrefab);
            obj.transform.SetParent(camTrans, false);
            obj.transform.localPosition = new Vector3(0, -0.2f, 0);
            ColliderDetector detector = obj.GetComponent<ColliderDetector>();
            if (detector != null)
            {
                detector.objectsDetected.AddListener(_prioritizer.AddMeshes);
            }
        }

        /// <summary>
        /// Same as InitializeDetectorVR, but for the PC camera.
        /// </summary>
        private void InitializeDetectorPC()
        {
            Transform camTrans = Singleton<MainCamera<PCCamera>>.Instance.transform;

            GameObject obj = Instantiate(colliderDetectorPrefab);
            obj.transform.SetParent(camTrans, false);
            obj.transform.localPosition = new Vector3(0, -0.2f, 0);
            ColliderDetector detector = obj.GetComponent<ColliderDetector>();
            if (detector != null)
            {
                detector.objectsDetected.AddListener(_prioritizer.AddMeshes);
            }
        }

        /// <summary>
        /// Waits while the object is inactive, while the queue is empty and while a
        /// reprioritization runs, so no mesh is dequeued mid-reorder. A mesh is skipped when it is
        /// null, has no BoxCollider, has a disabled box (already converted) or has no cached
        /// InternalMesh.
        /// </summary>
        private IEnumerator GenerateColliders()
        {
            while (true)
            {
                while (!gameObject.activeInHierarchy)
                {
                    yield return null;
                }

                // wait for next mesh
                while (_prioritizer.CurrentPrioritization.Count == 0)
                {
                    yield return null;
                }
                while (_prioritizer.PrioritizationInProgress)
                {
                    yield return null;
                }

                // get mesh
                MeshScript mesh = _prioritizer.CurrentPrioritization.Dequeue();
                if (mesh == null)
                {
                    continue;
                }

                // Get bounding box
                BoxCollider boxCollider = mesh.GetComponentInChildren<BoxCollider>();
                if (boxCollider == null)
                {
                    continue;
                }

                // check, if they are already disabled?
                if (!boxCollider.enabled)
                {
                    continue;
                }

                // find corresponding internal mesh
                InternalMesh iMesh = GetFirstInternalMesh(mesh);
                if (iMesh == null)
                {
                    continue;
                }

                // Stored hulls are reused without running VHACD. For a split mesh they are applied
                // only while the parent NodeScript has no colliders yet, and the node is notified.
                if (ContainsColliders(iMesh))
                {
                    if (IsSplitted(mesh))
                    {
                        if (!NodeHasColliders(mesh))
                        {
                            yield return StartCoroutine(CreateMeshColliders(mesh, boxCollider, iMesh.Colliders.ToArray(), true));
                        }
                    }
                    else
                    {
                        yield return StartCoroutine(CreateMeshColliders(mesh, boxCollider, iMesh.Colliders.ToArray()));
                    }
                    continue;
                }
                // A split mesh without stored hulls computes hulls for every sibling under the
                // same parent in turn, not only for the dequeued mesh.
                if (IsSplitted(mesh))
                {
                    yield return GenerateCollidersForSiblings(mesh);
                    continue;
                }

                yield return GenerateColliders(mesh);
            }
        }

        /// <summary>
        /// Looks only at the first assembly ID, and returns null when there is none or the reader
        /// does not report that ID as cached.
        /// </summary>
        private InternalMesh GetFirstInternalMesh(MeshScript meshScript)
        {
            if (meshScript.AssemblyIDs == null)
            {
                return null;
            }
            if (meshScript.AssemblyIDs.Length == 0)
            {
                return null;
            }
            int id = meshScript.AssemblyIDs[0];
            if (!Singleton<DataManager>.Instance.GetReader().IsCached(id))
            {
                return null;
            }
            return Singleton<DataManager>.Instance.GetReader().GetById<InternalMesh>(id);
        }

        /// <summary>
        /// A mesh counts as split when its parent transform has more than one child; the mesh must
        /// have a parent.
        /// </summary>
        private bool IsSplitted(MeshScript meshScript)
        {
            Transform parentTrans = meshScript.transform.parent;
            if (parentTrans.childCount > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the nearest NodeScript at or above the mesh.
        /// </summary>
        private bool NodeHasColliders(MeshScript meshScript)
        {
            NodeScript node = meshScript.GetComponentInParent<NodeScript>();
            if (node != null && node.HasColliders())
            {
                // siblings already created
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each sibling is processed to completion before the next one starts, because every nested
        /// run waits on the shared worker.
        /// </summary>
        private IEnumerator GenerateCollidersForSiblings(MeshScript meshScript)
        {
            foreach (Transform sibling in meshScript.transform.parent)
            {
                MeshScript siblingMeshScript = sibling.GetComponent<MeshScript>();
                if (siblingMeshScript != null)
                {
                    yield return GenerateColliders(siblingMeshScript, true);
                }
            }
        }

        /// <summary>
        /// A null list and an empty list both mean no stored hulls.
        /// </summary>
        private bool ContainsColliders(InternalMesh iMesh)
        {
            if (iMesh.Colliders == null)
            {
                return false;
            }
            if (iMesh.Colliders.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Feeds the shared mesh's vertices and triangles to the worker, using the VHACDParameters
        /// settings with MaxConvexHulls replaced by the per-mesh budget. Returns early without the
        /// worker or an internal mesh.
        /// </summary>
        private IEnumerator GenerateColliders(MeshScript mesh, bool notifyNode=false)
        {
            if (_worker == null)
            {
                yield break;
            }
            Mesh sharedMesh = mesh.GetComponent<MeshFilter>().sharedMesh;
            InternalMesh iMesh = GetFirstInternalMesh(mesh);
            if (iMesh == null)
            {
                yield break;
            }

            BoxCollider bc = mesh.GetComponentInChildren<BoxCollider>();

            int maxConvexHulls = CalcMaxConvexHulls(mesh);

            Parameters param = Singleton<VHACDParameters>.Instance.GetParametersObject();
            param.MaxConvexHulls = Convert.ToUInt32(maxConvexHulls);

            _worker.inVertices = sharedMesh.vertices;
            _worker.inTriangles = sharedMesh.triangles;
            _worker.inParameters = param;

            // _currentMesh is set before the watchdog starts, so CheckFinished's loop condition
            // matches this mesh.
            _worker.Start(this);
            _currentMesh = mesh;

            StartCoroutine(CheckFinished(mesh));

            // Waits for the worker while CheckFinished runs alongside and can abort it after the
            // timeout.
            yield return StartCoroutine(_worker.WaitFor());

            MeshScript currentMesh = _currentMesh;
            _currentMesh = null;

            // complete data
            InternalMeshCollider[] iMeshColliders = _worker.outColliders;

            List<InternalMeshCollider> cleaned = new List<InternalMeshCollider>();
            // Also handles null output: the loop does not run, and the null is kept by the next
            // line.
            for (int i = 0; iMeshColliders != null && i < iMeshColliders.Length; i++)
            {
                if (iMeshColliders[i].Vertices.Length <= 4)
                {
                    continue; // skip since it's not usable (face)
                }
                cleaned.Add(iMeshColliders[i]);
            }
            
            // Null stays null, so "No colliders generated" is logged; if every hull was filtered
            // out, the empty array is skipped without a message.
            iMeshColliders = iMeshColliders == null ? null : cleaned.ToArray();

            if (_worker.ExceptionThrown != null)
            {
                Debug.LogError("Couldn't generate colliders", currentMesh);
                Debug.LogException(_worker.ExceptionThrown, currentMesh);
            }
            else if (iMeshColliders == null)
            {
                Debug.Log("No colliders generated", currentMesh);
            }
            else if (iMeshColliders.Length == 0)
            {
            }
            else
            {
                // Storing the hulls on the InternalMesh lets later passes take the
                // ContainsColliders branch instead of recomputing.
                if(iMesh!=null && iMesh.Colliders!=null)
                    iMesh.Colliders.AddRange(iMeshColliders);
    
                yield return StartCoroutine(CreateMeshColliders(mesh, bc, iMeshColliders, notifyNode));
            }

            // Runs after success, error or empty output alike, so the next mesh starts from a
            // reset worker.
            _worker.Reset();
        }

        /// <summary>
        /// In mesh mode, the bounding box is disabled and removed from the collider set of its
        /// component and of every ancestor, waiting whenever a set is locked. In box mode the box
        /// is left as it is. The hulls are built in both modes.
        /// </summary>
        private IEnumerator CreateMeshColliders(MeshScript mesh, BoxCollider bc, InternalMeshCollider[] colliders, bool notifyNode = false)
        {
            if (_currentMode == ColliderMode.MeshCollider)
            {
                if (bc == null)
                {
                    Debug.Log("(bc == null) = " + (mesh == null));
                    yield break;
                }
                bc.enabled = false;
                ComponentScript component = bc.gameObject.GetParentComponent();
                // Remove the box collider from the component's list

                while (component != null)
                {
                    if (component.Colliders != null)
                    {
                        while (component.Colliders.IsLocked)
                        {
                            yield return null;
                        }
                        component.Colliders.Remove(bc);
                    }
                    component = component.ParentComponent;
                }
            }
            AddCollider(mesh, colliders);
        }

        private void AddCollider(MeshScript mesh, InternalMeshCollider[] colliders)
        {
            // The builder works on the mesh's ColliderController and receives the hull data before
            // Build is called.
            UnityColliderBuilder colliderBuilder = new UnityColliderBuilder(mesh.ColliderController, true);
            colliderBuilder.AddMeshColliders(colliders);
            colliderBuilder.Build();


            if (colorizeConverted)
            {
                MeshRenderer mr = mesh.GetComponent<MeshRenderer>();
                if (mr != null)
                {
                    // A renderer with three slots ends up with all three slots pointing at one
                    // green copy of slot 0.
                    Material[] materials = new Material[mr.materials.Length];
                    Material mat = new Material(mr.materials[0]);
                    mat.color = Color.green;
                    for (int i = 0; i < materials.Length; i++)
                    {
                        materials[i] = mat;
                    }
                    mr.materials = materials;
                }
            }
        }

        /// <summary>
        /// Walks every ComponentScript under the scene, including inactive ones, and every
        /// ColliderController below their direct NodeScript children. Each controller with detailed
        /// colliders has its hulls disabled and removed up the component chain, then its box
        /// enabled and added up the chain.
        /// </summary>
        private IEnumerator InternalUseBoxColliders(SceneScript scene)
        {
            ComponentScript[] components = scene.GetComponentsInChildren<ComponentScript>(true);

            for (int i = 0; i < components.Length; i++)
            {
                ComponentScript component = components[i];

                if (components[i] == null)
                {
                    continue;
                }

                // iterate over nodes
                foreach (Transform child in components[i].transform)
                {
                    NodeScript node = child.GetComponent<NodeScript>();

                    if (node == null)
                    {
                        continue;
                    }

                    // change collider
                    ColliderController[] colliderControllers = child.GetComponentsInChildren<ColliderController>();

                    for (int controllerIndex = 0; controllerIndex < colliderControllers.Length; controllerIndex++)
                    {
                        ColliderController colliderController = colliderControllers[controllerIndex];
                        // The mode is set even on controllers without detailed colliders, but
                        // their collider sets are left unchanged.
                        colliderController.SetBoxColliderMode();

                        if (!colliderController.HasDetailedColliders)
                        {
                            // no detailed colliders found -> skip
                            continue;
                        }

                        // remove colliders of hashset, since the collider will be replaced
                        foreach (Collider c in colliderController.MeshColliders)
                        {
                            // disable = remove since only box collider are enabled
                            c.enabled = false;
                        }
                        // Yielding the nested enumerator makes the walk wait until every set in
                        // the chain is unlocked and updated.
                        yield return RemoveCollidersFromHashSets(component, colliderController.MeshColliders);

                        BoxCollider boxCollider = colliderController.BoxCollider;

                        boxCollider.enabled = true;

                        yield return NotifyBlockingSystems(
                            component,
                            new HashSet<Collider>
                            {
                                boxCollider
                            });
                    }
                }
            }

            // Cleared so the next SetColliderMode call does not stop a coroutine that has already
            // finished.
            _currentCoroutine = null;
        }

        /// <summary>
        /// Mirror of InternalUseBoxColliders: disables each controller's box and removes it up the
        /// chain, then enables the hulls and adds them up the chain.
        /// </summary>
        private IEnumerator InternalUseMeshColliders(SceneScript scene)
        {
            ComponentScript[] components = scene.GetComponentsInChildren<ComponentScript>(true);

            for (int i=0; i < components.Length; i++)
            {
                ComponentScript component = components[i];

                if (component == null)
                {
                    continue;
                }

                // iterate over nodes
                foreach (Transform child in components[i].transform)
                {
                    NodeScript node = child.GetComponent<NodeScript>();

                    if (node == null)
                    {
                        continue;
                    }

                    ColliderController[] colliderControllers = child.GetComponentsInChildren<ColliderController>();

                    for (int controllerIndex = 0; controllerIndex < colliderControllers.Length; controllerIndex++)
                    {
                        ColliderController colliderController = colliderControllers[controllerIndex];

                        colliderController.SetMeshColliderMode();

                        if (!colliderController.HasDetailedColliders)
                        {
                            // no detailed colliders found -> skip
                            continue;
                        }

                        // disable bounding collider
                        BoxCollider bc = colliderController.BoxCollider;
                        if (bc != null)
                        {
                            bc.enabled = false;
                            yield return RemoveCollidersFromHashSets(component, new HashSet<Collider> { bc });
                        }

                        // enable detailed collider
                        foreach (Collider c in colliderController.MeshColliders)
                        {
                            c.enabled = true;
                        }
                        yield return NotifyBlockingSystems(component, colliderController.MeshColliders);
                    }
                }
            }

            _currentCoroutine = null;
        }

        /// <summary>
        /// CalcMaxConvexHullsFromVolume already clamps its result to the global limit, so the
        /// minimum here equals that result.
        /// </summary>
        private static int CalcMaxConvexHulls(MeshScript mesh)
        {
            int maxConvexHulls = Singleton<VHACDParameters>.Instance.maxConvexHulls;

            int maxConvexHullsFromVolume = CalcMaxConvexHullsFromVolume(mesh);

            return Mathf.Min(maxConvexHulls, maxConvexHullsFromVolume);
        }

        /// <summary>
        /// Only bounding boxes below 2 cubic units get a reduced budget. The volume comes from the
        /// renderer's world-space axis-aligned bounds. With a limit of 16 and volume 1, the
        /// polynomial gives 12.18, floored to 12. With volume 0.5 it gives 8.80, floored to 8. The
        /// result is clamped to between 4 and the limit.
        /// </summary>
        private static int CalcMaxConvexHullsFromVolume(MeshScript mesh)
        {
            int maxConvexHulls = Singleton<VHACDParameters>.Instance.maxConvexHulls;

            const float sizeThreshold = 2f;

            // calc min convex hulls for this mesh by size
            const int forwardskip = 4;
            MeshRenderer meshRenderer = mesh.GetComponent<MeshRenderer>();
            
            if (meshRenderer != null)
            {
                Vector3 bboxSize = meshRenderer.bounds.size;
                float volume = bboxSize.x * bboxSize.y * bboxSize.z;

                if (volume < sizeThreshold)
                {
                    maxConvexHulls = Mathf.Clamp(
                        Mathf.FloorToInt(
                            (4.102167f - 0.345263f * maxConvexHulls) * volume * volume
                                - (10.255365f - 1.196492f * maxConvexHulls) * volume
                                + 5.025127f - 0.019614f * maxConvexHulls
                             ), forwardskip, maxConvexHulls);
                }
            }

            return maxConvexHulls;
        }

        /// <summary>
        /// Applies only when the parent component's internal data has exactly one child. It counts
        /// the meshes in every LOD group of that part and shares the limit among them. With a limit
        /// of 16, 5 meshes give 3, and 40 meshes give 0, which is clamped up to 1.
        /// </summary>
        private static int CalcMaxConvexHullsFromSiblings(MeshScript mesh)
        {
            int maxConvexHulls = Singleton<VHACDParameters>.Instance.maxConvexHulls;

            // calc min convex hulls for this mesh by its siblings
            ComponentScript parentComponent = mesh.GetComponentInParent<ComponentScript>();
            if (parentComponent != null)
            {
                SceneReader reader = Singleton<DataManager>.Instance.GetReader();

                InternalComponent iComponent = reader.GetById<InternalComponent>(parentComponent.AssemblyID);

                if (iComponent != null && iComponent.Children.Count == 1)
                {
                    int meshCounter = 0;
                    reader.DoInPart(iComponent.AssemblyID, (data, parent, dataParentComponent) =>
                    {
                        if (data is InternalLODGroup)
                        {
                            InternalLODGroup lodGroup = data as InternalLODGroup;
                            meshCounter += lodGroup.Meshes.Count;
                        }
                    });

                    if (meshCounter > 0)
                    {
                        maxConvexHulls = Mathf.Clamp(Singleton<VHACDParameters>.Instance.maxConvexHulls / meshCounter, 1, Singleton<VHACDParameters>.Instance.maxConvexHulls);
                    }
                }
            }

            return maxConvexHulls;
        }

        /// <summary>
        /// Watchdog for one computation, timed with scaled game time. It ends when the worker is
        /// done, when another mesh becomes current, or right after waiting for the abort it starts
        /// once 60 seconds have passed.
        /// </summary>
        private IEnumerator CheckFinished(MeshScript mesh)
        {
            float abortTimeInSeconds = 60; // After 60 seconds timeout
            float startTime = Time.time;
            float abortTime = startTime + abortTimeInSeconds;

            bool abort = false;
            string reason = "";
            // stop when done, aborted or when current converted mesh changed
            while (!_worker.IsDone && !abort && _currentMesh == mesh)
            {
                if (abortTime < Time.time)
                {
                    reason = "Timeout";
                    abort = true;
                }
                if (abort)
                {
                    Debug.LogError("Abort collider computation | Reason: " + reason, mesh);
                    yield return StartCoroutine(_worker.WaitForAbort());
                }
                else
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Every hull and the box are registered with the collider manager and layer system, but
        /// the component chain is told only about the kind that matches the current mode.
        /// </summary>
        private void OnColliderCreated(ColliderController colliderController)
        {
            ComponentScript component = colliderController.gameObject.GetParentComponent();

            if (component == null)
            {
                Debug.LogError("ColliderCreator: Couldn't find parent component after creating a collider.");
                return;
            }

            foreach (Collider collider in colliderController.MeshColliders)
            {
                InitializeCollider(component, collider);
            }
            if (colliderController.BoxCollider != null)
            {
                InitializeCollider(component, colliderController.BoxCollider);
            }

            HashSet<Collider> createdColliders;

            if (_currentMode == ColliderMode.MeshCollider)
            {
                createdColliders = new HashSet<Collider>(colliderController.MeshColliders);
                // Keeps the box out of the announced set in mesh mode, even if the controller
                // lists it among its mesh colliders.
                if (createdColliders.Contains(colliderController.BoxCollider))
                {
                    createdColliders.Remove(colliderController.BoxCollider);
                }
            }
            else
            {
                createdColliders = new HashSet<Collider>();
                createdColliders.Add(colliderController.BoxCollider);
            }

            StartCoroutine(NotifyBlockingSystems(component, createdColliders));

        }

        /// <summary>
        /// Registers the collider globally with its owning component and with the layer manager,
        /// and moves it to the Isolate layer when the component is inside an isolated hierarchy.
        /// </summary>
        private static void InitializeCollider(ComponentScript component, Collider c)
        {
            // Add collider to global dictionary
            Singleton<ColliderManager>.Instance.Add(c, component);

            // Add colliders to layer handler
            Singleton<LayerManager>.Instance.AddObject(c.gameObject);
            // On Android, a box is added straight to the component's set only when that set is
            // still empty and the box is enabled.
            if (UserPermissions.IsAndroid)
            {
                if (component.Colliders == null)
                {
                    component.Colliders = new HashSet<Collider>();
                }
                if (c is BoxCollider)
                {
                    if (component.Colliders.Count == 0 && c.enabled)
                    {
                        component.Colliders.Add(c);
                        
                    }
                }
                else
                {
                    foreach (Collider coll in component.Colliders)
                    {
                        if (coll is BoxCollider)
                        {
                            if (!coll.enabled)
                            {
                                component.Colliders.Remove(c);
                            }
                        }
                    }
                }
               
            }
         
            // Check if new collider is in isolate or not
            if (Singleton<IsolatedManager>.Instance.IsIsolatedInHierarchy(component))
            {
                // its inside the isolate hierarchy, add isolate Layer
                Singleton<LayerManager>.Instance.SetLayer(c.gameObject, LayerMask.NameToLayer("Isolate"));
            }
        }

        /// <summary>
        /// Walks from the component up through ParentComponent, adding the colliders to each set; a
        /// null set becomes a copy of them. After each update, any InteractionBehaviour gets the
        /// full set. The starting component must not be null.
        /// </summary>
        private IEnumerator NotifyBlockingSystems(ComponentScript component, HashSet<Collider> createdColliders)
        {
            do
            {
                if (component.Colliders == null)
                {
                    component.Colliders = new HashSet<Collider>(createdColliders);
                }
                else
                {
                    while (component.Colliders.IsLocked)
                    {
                        yield return null;
                    }
                    component.Colliders.UnionWith(createdColliders);
                }
                if (component.GetComponent<InteractionBehaviour>())
                {
                    component.gameObject.GetComponent<InteractionBehaviour>().RefreshInteractionColliders(component.Colliders.ToList());
                }


                component = component.ParentComponent;


            } while (component != null);
        }

        /// <summary>
        /// Mirror of NotifyBlockingSystems: removes the colliders at each level, turns a null set
        /// into an empty one, and refreshes interaction colliders with what remains.
        /// </summary>
        private IEnumerator RemoveCollidersFromHashSets(ComponentScript component, HashSet<Collider> createdColliders)
        {
            do
            {
                if (component.Colliders == null)
                {
                    component.Colliders = new HashSet<Collider>();
                }
                else
                {
                    while (component.Colliders.IsLocked)
                    {
                        yield return null;
                    }
                    component.Colliders.RemoveRange(createdColliders);
                }

                InteractionBehaviour intObj = component.GetComponent<InteractionBehaviour>();
                if (intObj)
                {
                    intObj.RefreshInteractionColliders(component.Colliders.ToList());
                }

                component = component.ParentComponent;

            } while (component != null);
        }

        /// <summary>
        /// Coroutines are stopped first, so nothing keeps waiting on the worker; it is then aborted
        /// if still running and disposed.
        /// </summary>
        protected void OnDestroy()
        {
            ClearColliderCreator();

            if (_worker != null)
            {
                // Abort worker
                if (!_worker.IsDone)
                {
                    _worker.Abort();
                }
                _worker.Dispose();
                _worker = null;
            }
        }
        /// <summary>
        /// Also stops mode switches and the watchdog. Because _generator becomes null, the next
        /// successful import starts a new generation loop.
        /// </summary>
        private void ClearColliderCreator()
        {
            // Stop generator
            if (_generator != null)
            {
                StopCoroutine(_generator);
            }
            _generator = null;

            // Clear prioritizer
            _prioritizer.ClearPrioritizer();

            // Stop all Coroutines
            StopAllCoroutines();
        }
        /// <summary>
        /// Stops generation and sets the worker's IsDone flag without aborting or disposing it.
        /// Colliders that already exist are not touched.
        /// </summary>
        public void ClearAllColliders()
        {
            // Shut down ColliderCreator
            ClearColliderCreator();

            // Stop worker execution
            if (_worker != null)
            {
                _worker.IsDone = true;
            }


        }
    }
}
