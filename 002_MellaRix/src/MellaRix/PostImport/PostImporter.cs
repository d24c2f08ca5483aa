using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Networking.NetworkFile;
using MellaRix.Tools;
using MellaRix.Tools.Graspable;
using MellaRix.Transformations;
using MellaRix.Data.Import;
using MellaRix.Configuration;

namespace MellaRix.PostImport
{
    /// <summary>
    /// The PostImporter manages the logistic behind post import.
    /// After the imported objects are loaded into the scene, it is checked
    /// if the scene is an AR/VR creator scene or a CAD scene.<para/>
    /// In the case of a CAD scene the objects gets just arranged in a predefined pattern.
    /// In the case of an AR/VR creator scene objects are grouped by which converter has been used.
    /// Objects which contain CAD data get arranged in a pattern.
    /// Other types of converted object are left untouched.
    /// </summary>
    public class PostImporter : IPostImporter
    {
        /// <summary>
        /// IDs registered through AssemblyTreeExecute; an assembly whose ID is in this list is
        /// sorted into the XVR group, every other new assembly into the CAD group.
        /// </summary>
        private List<int> _assemblyIDs = new List<int>();        
        public bool OnlyCADFiles = true; // configure, if only cad files should be post imported        
        PostImportFlag _flags;
        private System.Action _callback;
        private SceneScript _scene;        
        private List<AssemblyTreeScript> _newXVR = new List<AssemblyTreeScript>();
        private List<AssemblyTreeScript> _newCAD = new List<AssemblyTreeScript>();
        private int _fileCount;
        /// <summary>
        /// IDs already sorted by an earlier Execute, so each assembly is post-imported at most once
        /// until Clear.
        /// </summary>
        private List<int> _listAssemblys = new List<int>();

        /// <summary>
        /// The callback is always invoked exactly once: immediately when the scene is not a
        /// SceneScript, otherwise after the post-import coroutine finishes.
        /// </summary>
        public void Execute(MonoBehaviour owner, ISceneScript scene, PostImportFlag flags, int fileCount, System.Action callback = null)
        {         
            _flags = flags;
            _callback = callback;
            _scene = scene as SceneScript;
            _fileCount = fileCount;

            if (_scene == null)
            {
                InvokeCallback();
                return;
            }

            // Sicherstellen, dass die Szene rescaled wird
            if (!_scene.TryGetComponent<SceneScaling>(out var _))
            {
                // Adds SceneScaling only when absent, so repeated imports never stack a second
                // component.
                _scene.gameObject.AddComponent<SceneScaling>();
            }

            GetNewAssemblyComponent(owner, scene);            
        }

        /// <summary>
        /// Splits the assemblies not yet seen into _newXVR and _newCAD, then runs the rest of the
        /// post-import as a coroutine on the owner.
        /// </summary>
        private void GetNewAssemblyComponent(MonoBehaviour owner, ISceneScript scene)
        {
            _newXVR = new List<AssemblyTreeScript>();
            _newCAD = new List<AssemblyTreeScript>();
            for (int i = 0; i < scene.Assemblies.Count; i++)
            {
                AssemblyTreeScript assembly = scene.Assemblies[i] as AssemblyTreeScript;
                // Each ID is appended to _listAssemblys after it is sorted, so a later call skips
                // it.
                if (!_listAssemblys.Contains(assembly.AssemblyID))
                {
                    bool isNewCAD = true;
                    if (_assemblyIDs.Count > 0)
                    {
                        for (int j = 0; j < _assemblyIDs.Count; j++)
                        {
                            if (assembly.AssemblyID == _assemblyIDs[j])
                            {
                                isNewCAD = false;
                                _newXVR.Add(assembly);
                            }
                        }
                    }
                    if (isNewCAD)
                    {
                        _newCAD.Add(assembly);
                    }
                    _listAssemblys.Add(assembly.AssemblyID);
                }
            }

            // The coroutine runs on the owner, so it stops if the owner is destroyed or disabled,
            // and then the callback is never invoked.
            owner.StartCoroutine(PostImporterNewAssemblys(scene, owner));
        }

        /// <summary>
        /// XVR assemblies are handled before CAD ones; saving and the callback run only after both
        /// have finished.
        /// </summary>
        IEnumerator PostImporterNewAssemblys(ISceneScript scene, MonoBehaviour owner)
        {
            if (_newXVR.Count > 0)
            {
                yield return XVRPostImporter(scene, owner);
            }
            if (_newCAD.Count > 0)
            {
                yield return PostNewImporter(scene, _newCAD);
            }

            SaveFiles();
            InvokeCallback();
        }

        /// <summary>
        /// Saves when more than one file was imported, when any CAD assembly was new, or when the
        /// caller reported more than one file; a single non-CAD file is not saved here.
        /// </summary>
        private void SaveFiles()
        {
            if (ModelImportBase.Instance.NumberOfFiles > 1)
            {
                FileManager.Instance.Save();
            }
            else if (_newCAD.Count > 0)
            {
                FileManager.Instance.Save();
            }
            else if (_fileCount > 1)
            {                
                FileManager.Instance.Save();
            }
        }

        IEnumerator XVRPostImporter(ISceneScript scene, MonoBehaviour owner)
        {
            bool isImportInFrontOfCamera = ConfigManager.Instance.General.OffsetImport.ImportInFrontOfCamera;
            // don't use tweening if ImportInFrontOfCamera is true
            if (isImportInFrontOfCamera)
            {
                // Uses the same placement path as CAD assemblies, but on the XVR list.
                yield return owner.StartCoroutine(PostNewImporter(scene, this._newXVR));
            }
            else // use tweening
            {
                yield return owner.StartCoroutine(PostCCImporter());
            }
        }

        /// <summary>
        /// Returns the given assemblies that are not yet in SceneAssemblys, keeping their order.
        /// </summary>
        private List<AssemblyTreeScript> GetImportAssemblys(ISceneScript scene, List<AssemblyTreeScript> assemblys)
        {
            List<AssemblyTreeScript> importAssemblys = new List<AssemblyTreeScript>();
            List<AssemblyTreeScript> loadedAssemblys = (scene as SceneScript).SceneAssemblys;
            foreach (var assembly in assemblys)
            {
                if (!loadedAssemblys.Contains(assembly))
                {
                    importAssemblys.Add(assembly);
                }
            }
            return importAssemblys;
        }

        void InvokeCallback()
        {
            if (_callback != null)
            {
                _callback.Invoke();
            }
        }

        /// <summary>
        /// Rotates and positions assemblies that ImportData still reports as new, then reapplies
        /// user changes to all of their components.
        /// </summary>
        IEnumerator PostNewImporter(ISceneScript scene, List<AssemblyTreeScript> assemblys)
        {
            // The stopwatch limits each frame's work: once more than 8 ms have passed, the loop
            // yields one frame and starts timing again.
            Stopwatch timer = new Stopwatch();
            timer.Start();

            List<ComponentScript> componentScripts = new List<ComponentScript>();
            for (int i = 0; i < assemblys.Count; i++)
            {
                // Assemblies that are not new already have their transformation and are skipped
                // entirely, including their user changes.
                if (!ImportData.Instance.IsNewAssembly(assemblys[i].AssemblyID))
                    continue; // Für diese Assemblys wurden bereits Transformationen gesetzt

                //hier wird die Rotation gesetzt
                InternalTransformation ts = assemblys[i].GetTransformation();
                // wenn eine Transformation im Exportstream vorhanden war
                if (ts != null)
                {
                    assemblys[i].transform.rotation = ts.GetRotation();
                }

                // skaliert das Bauteil zur Größe der Welt als auch zum Scale vom Werkzeug
                _scene.PositioningNewAssembly(assemblys[i]);

                componentScripts.AddRange(assemblys[i].gameObject.GetComponentsInChildren<ComponentScript>());
            }

            //keep the user's changes
            UserChangeApplier apply = new UserChangeApplier();
            for (int i = 0; i < componentScripts.Count; i++)
            {
                apply.ApplyUserChanges(componentScripts[i]);
                if (timer.ElapsedMilliseconds > 8)
                { // adjust here depending on your needs, 8ms in this case
                    yield return null;
                    timer.Reset();
                    timer.Start();
                }
            }
        }

        // ControlCollaboration
        IEnumerator PostCCImporter()
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();

            AssemblyTreeScript[] imported = this._newXVR.ToArray();
            for (int i = 0; i < imported.Length; i++)
            {
                // Adjust position, rotation, scale of the assembly
                if (IsFlagSet(PostImportFlag.TRANSFORM) && imported[i].HasCustomTransformation())
                {
                    InternalTransformation transformation = imported[i].GetTransformation();
                    imported[i].transform.localPosition = transformation.GetPosition();
                    imported[i].transform.localRotation = transformation.GetRotation();
                    imported[i].transform.localScale = transformation.GetScale();
                }
            }

            List<ComponentScript> componentScripts = new List<ComponentScript>();
            foreach (AssemblyTreeScript assembly in imported)
            {
                componentScripts.AddRange(assembly.gameObject.GetComponentsInChildren<ComponentScript>());
            }

            //keep the user's changes
            UserChangeApplier apply = new UserChangeApplier();
            for (int i = 0; i < componentScripts.Count; i++)
            {
                apply.ApplyUserChanges(componentScripts[i]);
                if (timer.ElapsedMilliseconds > 8)
                { // adjust here depending on your needs, 8ms in this case
                    yield return null;
                    timer.Reset();
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// True if ALL is set, whatever the requested flag, or if the requested flag itself is set.
        /// </summary>
        private bool IsFlagSet(PostImportFlag flag)
        {
            return ((this._flags & PostImportFlag.ALL) != 0) || ((this._flags & flag) != 0);
        }

        public void AssemblyTreeExecute(int assemblyID)
        {
            _assemblyIDs.Add(assemblyID);
        }

        private void ResetAssemblyComponents()
        {
            // New lists instead of Clear, so lists passed out earlier are left unchanged.
            _assemblyIDs = new List<int>();
            _listAssemblys = new List<int>();
        }

        public void Clear()
        {
            ResetAssemblyComponents();
        }
    }
}
