/*
 * Tracks every imported scene object together with the set of layers requested for it, and decides
 * which of those layers the object actually shows, using a fixed priority per layer name. Awake
 * builds one UnityLayer per named Unity layer. Start subscribes to import success, which walks the
 * scene hierarchy into the dictionary, and to environment clearing, which empties it. SetLayer and
 * RemoveLayer change an object's set and then apply the highest-priority layer. Every per-object
 * call silently ignores objects that are not tracked.
 */
using CAD2VR.UnityExport.ObjectScripts;
using System.Collections.Generic;
using MellaRix.Data.Import;
using UnityEngine;

namespace MellaRix.LayerManagement
{
    public class LayerManager : Singleton<LayerManager>
    {
        [SerializeField]
        private UnityLayer[] _layers;
        /// <summary>
        /// Maps each tracked object to every layer requested for it, whether applied or not; the
        /// applied one is the highest priority in the set.
        /// </summary>
        private Dictionary<GameObject, HashSet<UnityLayer>> _sceneDictionary;
        /// <summary>
        /// Priorities by layer name. A named layer missing here gets priority -1, which never wins
        /// in ResetLayer and loses to CAD in SetLayer while CAD is in the set.
        /// </summary>
        private Dictionary<string, int> _priorityLookup;

        public LayerManager()
        {
            _sceneDictionary = new Dictionary<GameObject, HashSet<UnityLayer>>();
            _priorityLookup = new Dictionary<string, int>()
                                 {
                                     {"CAD", 0},
                                     {"VisibilityCulled", 1},
                                     {"Isolate", 2},
                                     {"Outlined", 3},
                                     {"OutlinedMesh", 4},
                                     {"Graspable", 5},
                                 };
        }
        

        private void Awake()
        {
            base.Awake();
            // Replaces any serialized _layers array, so the table is rebuilt from the project's
            // current layer names.
            InitializeLayers();
        }

        void Start()
        {
            ModelImportBase.Instance.OnImportSucceed += OnFinishedImport;
            ApplicationManager.Instance.OnEnvironmentCleared += Cleared;
        }

        private void Cleared()
        {
            // After this, the Set, Remove and Refresh calls return without effect until objects
            // are added again.
            _sceneDictionary.Clear();
        }

        private void OnFinishedImport(ISceneScript scene)
        {
            // Runs once per assembly but walks the same scene root each time; passes after the
            // first add nothing, because AddObject skips tracked objects. The cast requires the
            // scene to be a SceneScript.
            for (int i = 0; i < scene.Assemblies.Count; i++)
            {
                AddObjectRecursive(((SceneScript)scene).gameObject);
            }
        }

        public void AddObjectRecursive(GameObject g)
        {
            // Objects whose name contains "Collider" are not tracked, but their children are still
            // visited.
            if (!g.name.Contains("Collider"))
                AddObject(g);

            for (int i = 0; i < g.transform.childCount; i++)
            {
                AddObjectRecursive(g.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// add an object to the scene dictionary with its current layer and the CAD layer
        /// </summary>
        public void AddObject(GameObject g)
        {
            // Duplicates are ignored, so the first recorded layer set is kept.
            if (_sceneDictionary.ContainsKey(g))
                return;

            // Every tracked object keeps CAD (priority 0) in its set. A layer with no name is left
            // out of the set.
            HashSet<UnityLayer> layerSet = new HashSet<UnityLayer>();//assume g has already been assigned to a layer
            if (_layers[g.layer] != null)
                layerSet.Add(_layers[g.layer]);

            if (g.layer != LayerMask.NameToLayer("CAD"))
                layerSet.Add(_layers[LayerMask.NameToLayer("CAD")]);

            _sceneDictionary.Add(g, layerSet);
        }

        public void RemoveObjectRecursive(GameObject component)
        {
            _sceneDictionary.Remove(component);
            foreach (Transform child in component.transform)
            {
                RemoveObjectRecursive(child.gameObject);
            }
        }

        private void InitializeLayers()
        {
            // Unity has 32 layers. Unnamed slots stay null, and named ones missing from
            // _priorityLookup get priority -1.
            _layers = new UnityLayer[32];

            for (int i = 0; i < 32; i++)
            {
                var layerName = LayerMask.LayerToName(i);
                if (!layerName.Equals(""))
                {
                    int priority = -1;
                    if (_priorityLookup.ContainsKey(layerName)) { priority = _priorityLookup[layerName]; }
                    _layers[i] = new UnityLayer(layerName, i, priority);
                }
                else
                {
                    _layers[i] = null;
                }
            }
        }



        /// <summary>
        /// sets the layer of an object and also checks if this should be allowed (the layer might have been overwritten)
        /// </summary>
        public void SetLayer(GameObject g, int layerIndex)
        {
            if (!_sceneDictionary.ContainsKey(g))
                return;

            UnityLayer layerToSet = _layers[layerIndex];
            HashSet<UnityLayer> list;
            _sceneDictionary.TryGetValue(g, out list);
            // The requested layer stays in the set even if a higher one blocks it below, so
            // RemoveLayer can fall back to it later.
            list.Add(layerToSet);

            // Example: with the set {CAD 0, Outlined 3}, requesting Isolate 2 is blocked by
            // Outlined, so g keeps its layer. Requesting Graspable 5 instead meets nothing higher,
            // so g.layer becomes Graspable. Equal priority does not block.
            foreach (UnityLayer l in list)
            {
                if (l.Priority > layerToSet.Priority)
                {
                    return;
                }
            }
            g.layer = layerIndex;
        }

        public void SetLayerRecursive(GameObject component, int layerIndex)
        {
            SetLayer(component, layerIndex);
            foreach (Transform child in component.transform)
                SetLayerRecursive(child.gameObject, layerIndex);
        }

        public void RemoveLayer(GameObject g, int layerIndex)
        {
            if (!_sceneDictionary.ContainsKey(g))
                return;

            UnityLayer layerToSet = _layers[layerIndex];
            HashSet<UnityLayer> list;
            _sceneDictionary.TryGetValue(g, out list);
            // Removing a layer that is not in the set is harmless; ResetLayer then reapplies the
            // highest remaining entry.
            list.Remove(layerToSet);

            ResetLayer(g, list);
        }

        public void RemoveLayerRecursive(GameObject g, int layerIndex)
        {
            RemoveLayer(g, layerIndex);
            foreach (Transform child in g.transform)
                RemoveLayerRecursive(child.gameObject, layerIndex);
        }

        private void ResetLayer(GameObject g, HashSet<UnityLayer> layers)
        {
            // Picks the strictly highest priority; on a tie, the first layer met in set order
            // wins. Example: {CAD 0, Isolate 2} gives Isolate. If only -1 layers remain, or the
            // set is empty, maxPriority stays -1 and the layer is left unchanged.
            int maxPriority = -1;
            int layerIndex = -1;
            foreach (UnityLayer l in layers)
            {
                if (l.Priority > maxPriority)
                {
                    maxPriority = l.Priority;
                    layerIndex = l.LayerIndex;
                }
            }
            if (g.layer != layerIndex && maxPriority != -1)
            {
                g.layer = layerIndex;
            }
        }

        /// <summary>
        /// after a layer is no longer applied to an object (e.g. isolation deactivates), the layer is reset to the highest 'priority' from the remaining layers
        /// </summary>
        public void RefreshLayer(GameObject g)
        {
            if (!_sceneDictionary.ContainsKey(g))
                return;

            HashSet<UnityLayer> layerSet;
            _sceneDictionary.TryGetValue(g, out layerSet);

            ResetLayer(g, layerSet);
        }

        public void RefreshLayerRecursive(GameObject g)
        {
            RefreshLayer(g);
            foreach (Transform child in g.transform)
                RefreshLayerRecursive(child.gameObject);
        }

        public HashSet<UnityLayer> GetLayers(GameObject g)
        {
            // Returns the stored set itself rather than a copy, so changes to it alter the
            // tracking. Untracked objects give null.
            HashSet<UnityLayer> l = null;
            if (_sceneDictionary.ContainsKey(g))
                _sceneDictionary.TryGetValue(g, out l);

            return l;
        }

        public bool ContainsObject(GameObject g)
        {
            return _sceneDictionary.ContainsKey(g);
        }
    }
}
