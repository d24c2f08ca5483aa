/*
 * Tracks which assembly IDs came from the latest import. AddAssemblyTree attaches an assembly to
 * the scene and records its ID as new. When the next import starts, those IDs move into the old
 * list and the new list restarts, so IsNewAssembly answers only for the most recent import.
 * Clearing the environment empties both lists.
 */
using CAD2VR.DataModel;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using System.Collections.Generic;


namespace MellaRix.Data.Import
{
    public class ImportData : Singleton<ImportData>
    {
        public SceneScript SceneRoot;
        public List<int> OldAssemblys = new List<int>();
        public List<int> NewAssemblys = new List<int>();

        private void Start()
        {
            // Subscribes in Start, so imports or clears that happen before this object's Start are
            // not seen.
            ApplicationManager.Instance.OnEnvironmentCleared += EnvironmentCleared;
            ModelImportBase.Instance.OnImportStarted += ImportStarted;
        }


        private void ImportStarted()
        {
            if (NewAssemblys.Count <= 0) return;

            foreach (var newID in NewAssemblys)
            {
                // The Contains check keeps OldAssemblys free of duplicate IDs across repeated
                // imports.
                if (!OldAssemblys.Contains(newID))
                {
                    OldAssemblys.Add(newID);
                }
            }

            // A new list replaces the old one rather than clearing it, so a reference to
            // NewAssemblys held elsewhere keeps the previous IDs.
            NewAssemblys = new List<int>();
        }

        public bool IsNewAssembly(int assemblyID)
        {
            if (NewAssemblys.Count <= 0) return false;
            return NewAssemblys.Contains(assemblyID);
        }

        private void EnvironmentCleared()
        {
            OldAssemblys = new List<int>();
            NewAssemblys = new List<int>();
        }

        public void AddAssemblyTree(SceneScript sceneRoot, AssemblyTreeScript assembly)
        {
            SceneRoot = sceneRoot;
            NewAssemblys.Add(assembly.AssemblyID);

            sceneRoot.AddAssembly(assembly);
        }
    }
}
