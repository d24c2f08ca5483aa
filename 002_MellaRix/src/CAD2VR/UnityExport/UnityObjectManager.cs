using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.UnityExport.Factories;
using CAD2VR.UnityExport.ObjectScripts;
using CAD2VR.UnityExport.Utils;
using MellaRix;
using MellaRix.Configuration;
using MellaRix.Data.Import;
using System.Collections.Generic;
using UnityEngine;

namespace CAD2VR.UnityExport
{
    /**
     * Singleton class that manages and provides the components.
     * Initialize() is called on Start.
     * 
     * Erstellung sowie Abspeicherung aller Factorys im UnityObjectManager.
     * Die Factorys haben den Zweck, aus Dateien (z.B. E57 oder STEP), Unity-Components (Hierarchie aus Game-Objects) zu erzeugen.
     * Pro File-Format ist eine Factory zu implementieren.
     * 
     */
    public class UnityObjectManager : Singleton<UnityObjectManager>
    {
        //factories
        private ImportCache<Transform> _transformCache;
        /// <summary>
        /// Builds the import hierarchy from a scene, to its assembly trees, to components; every
        /// factory shares _transformCache, so ids registered by one factory are seen by the others.
        /// </summary>
        private ComponentFactory _componentFactory;
        private Factories.SceneFactory _sceneFactory;
        private AssemblyTreeFactory _assemblyTreeFactory;
        private bool _isPolyline;
        private MeshFactory _meshFactory;
        public MaterialSelector MaterialSelector { get; private set; }

        /**
        * The current scene root. Can be null (import process non-existent) or empty (no object in scene).
        */
        public SceneScript SceneRoot { get; private set; }

        // Suppress
        private Dictionary<int, Transform> _suppressComponent = new Dictionary<int, Transform>();
        public List<int> Suppressed = new List<int>();



        // Start is called before the first frame update
        void Start()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Always false here, so the LODFactory below always receives the PolylineFactory
            // branch.
            _isPolyline = false;
       
            // Fresh cache and suppress map on every call, so after ClearScene the factories
            // rebuilt below never hold the previous scene's transforms.
            _transformCache = new ImportCache<Transform>();
            _suppressComponent = new Dictionary<int, Transform>();

            // High brightness is read only here, so a configuration change takes effect on the
            // next Initialize, for example through ClearScene.
            if (ConfigManager.Instance.General.Visualization.HighBrightness)
            {
                // Argument order is opaque and weak pairs per mode, matching the MaterialSelector
                // constructor parameters; swapping two lines silently swaps the materials.
                MaterialSelector = new MaterialSelector(
                    Resources.Load("MaterialsHB/SolidMaterialOpaqueHB") as Material,
                    Resources.Load("MaterialsHB/WeakMaterialOpaqueHB") as Material,
                    Resources.Load("MaterialsHB/SolidMaterialTransparentHB") as Material,
                    Resources.Load("MaterialsHB/WeakMaterialTransparentHB") as Material,
                    Resources.Load("MaterialsHB/SolidMaterialFadeHB") as Material,
                    Resources.Load("MaterialsHB/WeakMaterialFadeHB") as Material,
                    Resources.Load("MaterialsHB/SolidMaterialCutoutHB") as Material,
                    Resources.Load("MaterialsHB/WeakMaterialCutoutHB") as Material
                );
            }
            else
            {
                MaterialSelector = new MaterialSelector(
                    Resources.Load("Materials/SolidMaterialOpaque") as Material,
                    Resources.Load("Materials/WeakMaterialOpaque") as Material,
                    Resources.Load("Materials/SolidMaterialTransparent") as Material,
                    Resources.Load("Materials/WeakMaterialTransparent") as Material,
                    Resources.Load("Materials/SolidMaterialFade") as Material,
                    Resources.Load("Materials/WeakMaterialFade") as Material,
                    Resources.Load("Materials/SolidMaterialCutout") as Material,
                    Resources.Load("Materials/WeakMaterialCutout") as Material
                );
            }

        // Die Factories setzten sich in diesem Fall folgendermaßen zusammen:
        // Node Factory mit PMI Factory, Text Factory, und LOD Factory (mit Mesh Factory und weiterer Mesh Factory).
        {
            // Factories must be built bottom-up, because each one takes the ones created before it
            // as constructor arguments.
            PMIFactory pmiFactory = new PMIFactory(); // Initialisieren einer pmiFactory

            TextFactory textFactory = new TextFactory(_transformCache); // Initialisierung einer TextFactory.

            _meshFactory = new MeshFactory(_transformCache, MaterialSelector); // Initialisierung der MeshFactory.

            LODFactory lodFactory;  // Initialisieren einer LODFactory

            // Je nach _isPolyline fließt eine PolyMeshFactory oder eine PolylineFactory in die LODFactory ein.
            if (_isPolyline)
                lodFactory = // Initialisierung der lodFactory (mit ...
                    new LODFactory(_transformCache, _meshFactory,
                        new PolyMeshFactory(_transformCache, MaterialSelector), false);
            else
                lodFactory = // Oder...
                    new LODFactory(_transformCache, _meshFactory,
                        new PolylineFactory(_transformCache, MaterialSelector), false);

            NodeFactory nodeFactory = // Initialsierung der NodeFactory (mit der pmiFactory, textFactory und lodFactory).
                new NodeFactory(_transformCache, lodFactory, textFactory, pmiFactory);

            ConstructionTreeFactory constructionTreeFactory = // Initialisieren der ConstructionTreeFactory ...
                new ConstructionTreeFactory(_transformCache, nodeFactory);

            _componentFactory = new ComponentFactory(_transformCache, constructionTreeFactory); // Initialisieren der ComponentFactory

            _sceneFactory = new Factories.SceneFactory(_transformCache); // Initialisieren der SceneFactory

            _assemblyTreeFactory = new AssemblyTreeFactory(_transformCache); // Initialisieren der AssemblyTreeFactory
        }
    }

        /**
     * Adds an existing unity transform to the cache if it is not contained yet.
     */
        public void AddComponent(int assemblyID, Transform transform)
        {
            if (!_transformCache.IsCached(assemblyID))
                _transformCache.Add(assemblyID, transform);
        }

        /**
     * Converts and adds an internal CAD data object to the scene.
     * Returns null if component is not supported.
     * Returns registered component if available already.
     * Returns component if successfully converted.
     */
        public Transform CreateObject(IData data, IData parent)
        {
            Transform result = null;

            // An id already cached returns the existing transform without calling any factory, so
            // a repeated import of the same id creates no duplicate objects.
            if (_transformCache.IsCached(data.AssemblyID))
                return GetByID(data.AssemblyID);

            // Erstellung der Szene
            if (data is InternalScene)
            {
                // A new InternalScene replaces SceneRoot even if another scene exists; the old
                // root is only destroyed by ClearScene.
                SceneRoot = _sceneFactory.CreateScene(data as InternalScene);
                // Der Datentyp der transform ist Transform. Unity.
                result = SceneRoot.transform;
            }
            // Erstellung des AssemblyTree.
            else if (data is InternalAssemblyTree && parent is InternalScene)
            {
                AssemblyTreeScript assemblyTree = _assemblyTreeFactory.CreateAssemblyTree(data as InternalAssemblyTree,parent as InternalScene);
                result = assemblyTree.transform;
                // Registers the tree under the current SceneRoot, so the scene has to be created
                // before its assembly trees.
                Singleton<ImportData>.Instance.AddAssemblyTree(SceneRoot, assemblyTree);
            }
            // Erstellung der Component
            else if (data is InternalComponent)
                result = _componentFactory.CreateComponent((data as InternalComponent), parent).transform;

            // Registrierung der Daten im DataManager, ...
            if (!DataManager.Instance.GetFactory().IsCached(data.AssemblyID))
                DataManager.Instance.GetFactory().AddIData(data);

            // ... und Einspeicherung der Transform in den UnityObjectManager.
            if (!_transformCache.IsCached(data.AssemblyID))
                _transformCache.Add(data.AssemblyID, result);

            //Rückgabe der Unity-Component. 
            return result;
        }

        /**
     * Overload of TryGetByID(int assemblyID, out Transform t) with cast to componentScript
     */
        public bool TryGetByID(int assemblyID, out ComponentScript c)
        {
            c = null;
            // Returns false both when the id is unknown and when the transform has no component
            // script; each case logs its own warning.
            if (TryGetByID(assemblyID, out Transform t)) c = t.GetComponentScript();

            if (!c) Debug.LogWarning("No Component of ID -" + assemblyID + " found.");

            return c;
        }

        /**
     * Try to fetch the (root node) Transform of coresponding unity component.
     * returns whether successful and outputs it into second param.
     */
        public bool TryGetByID(int assemblyID, out Transform t)
        {
            t = GetByID(assemblyID);
            if (!t) Debug.LogWarning("No transformation of ID -" + assemblyID + " found.");

            // The implicit Unity bool conversion also treats a destroyed transform as not found.
            return t;
        }

        /**
     * Directly fetch the (root node) Transform of coresponding unity component.
     */
        public Transform GetByID(int assemblyID)
        {
            // Suppressed parts are removed from this cache, so lookups here return null for them;
            // use GetSuppressByID instead.
            if (_transformCache.IsCached(assemblyID)) return _transformCache.Get(assemblyID);
            return null;
        }

        /**
     * Fetch the ComponentScript of a coresponding root transform.
     */
        public ComponentScript GetComponentByID(int assemblyID)
        {
            var t = GetByID(assemblyID);
            if (t != null) return t.GetComponent<ComponentScript>();
            return null;
        }


        public Transform GetSuppressByID(int assemblyID)
        {
            if (_suppressComponent.TryGetValue(assemblyID, out var transform)) return transform;
            return null;
        }

        public bool IsSuppress(int assemblyID)
        {
            return _suppressComponent.ContainsKey(assemblyID);
        }

        public bool GetSuppress(int assemblyID, out Transform transform)
        {
            if (IsSuppress(assemblyID))
            {
                transform = _suppressComponent[assemblyID];
                return true;
            }

            transform = null;
            return false;
        }

        /// <summary>
        /// Removes the id from both the suppress map and the transform cache, so the part can no
        /// longer be restored.
        /// </summary>
        public void DeleteSuppressComponent(int assemblyID)
        {
            if (IsSuppress(assemblyID))
            {
                _suppressComponent.Remove(assemblyID);
                Suppressed.Remove(assemblyID);
            }

            if (IsCached(assemblyID)) RemoveFromTransformCache(assemblyID);
        }

        public void AddSuppressComponent(int assemblyID)
        {
            // These checks only log and do not return, so a duplicate suppress still reaches Add
            // below and throws.
            if (!IsCached(assemblyID)) Debug.LogError("Component not found in cache. = " + assemblyID);
            if (IsSuppress(assemblyID)) Debug.LogError("The component is already Suppressed. = " + assemblyID);

            var transform = GetByID(assemblyID);
            // A part not in the cache is stored with a null transform, and restoring it later
            // caches null.
            _suppressComponent.Add(assemblyID, transform);
            // Suppressed mirrors the keys of _suppressComponent; both are always updated together.
            Suppressed.Add(assemblyID);
            // Removing an assembly tree from the cache also detaches it from SceneRoot.
            RemoveFromTransformCache(assemblyID);
        }

        public void RemoveSuppressComponent(int assemblyID)
        {
            if (IsCached(assemblyID)) Debug.LogError("The component is in the cache . = " + assemblyID);
            if (!IsSuppress(assemblyID)) Debug.LogError("The component is not suppressed. = " + assemblyID);

            var transform = GetSuppressByID(assemblyID);

            _suppressComponent.Remove(assemblyID);
            Suppressed.Remove(assemblyID);

            // AddComponent skips ids that are already cached, so a transform cached since
            // suppression is kept and the restored one is dropped.
            AddComponent(assemblyID, transform);
        }

        public bool IsCached(int id)
        {
            if (_transformCache.IsCached(id))
                return true;
            return false;
        }

        public MeshFactory GetMeshFactory
        {
            get => _meshFactory;
        }

        public void RemoveFromTransformCache(int assemblyID)
        {
            if (!IsCached(assemblyID)) return;

            var comp = _transformCache.Get(assemblyID);
            // Removed before the null check, so a null or destroyed cached entry is still evicted.
            _transformCache.Remove(assemblyID);

            if (!comp) return;

            var asmScript = comp.GetComponent<AssemblyTreeScript>();
            // Only assembly trees are unlinked from SceneRoot; components and the scene itself are
            // only dropped from the cache.
            if (asmScript != null) SceneRoot.RemoveAssembly(asmScript);
        }

        /**
     * removes current scene (from actual game object as well as cache).
     */
        public void ClearScene()
        {
            if (SceneRoot != null)
            {
                // Destroy is deferred to the end of the frame, while the caches are reset at once.
                Destroy(SceneRoot.gameObject);
                SceneRoot = null;
            }

            ClearCache();
            // Rebuilds the factories and the material selector, which drops the material and
            // texture caches as well.
            Initialize();
        }

        private void ClearCache()
        {
            _transformCache.Clear();
            _suppressComponent.Clear();
            Suppressed.Clear();
        }
    }
}
