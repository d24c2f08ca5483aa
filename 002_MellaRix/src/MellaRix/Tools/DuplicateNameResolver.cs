/*
 * Builds a unique name for a copied component by adding a suffix and a counter, such as "Bolt
 * Copy-3". ResolveName looks up the component and its target parent, strips any existing suffix
 * and counter from the name, finds the highest counter already used by a sibling with that base
 * name and returns the next one. Siblings are the parent's children, or the roots of all assembly
 * trees when the parent is a tree. Any failure falls back to the name plus suffix and counter 1.
 */
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MellaRix.Tools
{
    public class DuplicateNameResolver : IDuplicateNameResolver
    {
        private readonly string _suffix;
        private readonly string _pattern;
        private readonly ISceneReader _sceneReader;

        private const string DELIMITER = "-";

        public DuplicateNameResolver(ISceneReader sceneReader, string suffix)
        {
            _sceneReader = sceneReader;
            _suffix = suffix;
            // Matches the suffix at the end of a name, optionally followed by the delimiter and
            // digits captured in group 2. With suffix " Copy" it matches the end of both "Bolt
            // Copy" and "Bolt Copy-2".
            _pattern = Regex.Escape(_suffix) + $"({Regex.Escape(DELIMITER)}(\\d+))?$";
        }

        /// <summary>
        /// Any exception, including an incompatible parent or a counter too large for an int,
        /// yields the component's own name plus suffix and "-1", with an empty name replaced by a
        /// placeholder.
        /// </summary>
        public string ResolveName(int componentID, int parentID)
        {
            try
            {
                return ResolveNameInternal(componentID, parentID);
            }
            catch (Exception)
            {
                CCLogger.LogWarning("Couldn't resolve duplicate name");
                var name = _sceneReader.GetById<InternalComponent>(componentID).Name;
                if (name == "")
                    name = "unnamed assembly component";
                return name + _suffix + DELIMITER + 1;
            }
        }

        private string ResolveNameInternal(int componentID, int parentID)
        {
            var component = _sceneReader.GetById<InternalComponent>(componentID);
            var parent = _sceneReader.GetById(parentID);

            if (parent is InternalComponent parentComponent)
                return ResolveNameWithParentComponent(component, parentComponent);

            if (parent is InternalAssemblyTree assemblyTree)
                return ResolveNameWithParentAssemblyTree(component, assemblyTree);

            // Only component and assembly-tree parents are supported; this exception is caught by
            // ResolveName.
            throw new ParentNotCompatibleException(parentID);
        }

        private string ResolveNameWithParentAssemblyTree(InternalComponent component, InternalAssemblyTree internalAssemblyTree)
        {
            var componentName = GetOriginalName(component.Name);
            var rootComponents = FindAllRootComponents();
            int highestCopyCounter = FindHighestCopyCounter(rootComponents, componentName);
            // The counter search runs with the empty base name; the placeholder only changes the
            // returned text.
            if (componentName == "")
                componentName = "unnamed assembly component";
            return FinalizeName(componentName, highestCopyCounter);
        }

        private List<InternalComponent> FindAllRootComponents()
        {
            var result = new List<InternalComponent>();
            var scene = _sceneReader.GetScene() as InternalScene;
            for (int i = 0; i < scene.AssemblyTrees.Length; i++)
            {
                if (scene.AssemblyTrees[i].Root != null)
                    result.Add(scene.AssemblyTrees[i].Root);
            }
            return result;
        }

        private string ResolveNameWithParentComponent(InternalComponent component, InternalComponent parent)
        {
            var componentName = GetOriginalName(component.Name);

            int highestCopyCounter = FindHighestCopyCounter(parent.Children, componentName);
            if (componentName == "")
                componentName = "unnamed assembly component";
            return FinalizeName(componentName, highestCopyCounter);
        }

        /// <summary>
        /// Example: highest counter 4 gives "Bolt Copy-5"; both -1 (no match) and 0 (a bare "Bolt
        /// Copy") give "Bolt Copy-1".
        /// </summary>
        private string FinalizeName(string originalName, int highestCopyCounter)
        {
            string duplicatedName = originalName + _suffix;

            if (highestCopyCounter != -1)
            {
                duplicatedName += DELIMITER + (highestCopyCounter + 1);
            }
            else
            {
                duplicatedName += DELIMITER + 1;
            }

            return duplicatedName;
        }

        private int FindHighestCopyCounter(List<InternalComponent> components, string originalName)
        {
            // The base name is escaped so regex characters in names are matched literally, and
            // anchored so that a sibling whose name only ends in it does not count.
            string pattern = "^" + Regex.Escape(originalName) + _pattern;

            int result = -1;
            for (int i = 0; i < components.Count; i++)
            {
                var matches = Regex.Matches(components[i].Name, pattern);

                foreach (Match match in matches)
                {
                    if (match.Groups.Count != 3)
                        continue;

                    // A match without digits, such as "Bolt Copy", counts as 0, so it still beats
                    // the initial -1.
                    int copyCounter = 0;
                    if (match.Groups[2].Value.Length > 0)
                        copyCounter = Convert.ToInt32(match.Groups[2].Value);

                    if (copyCounter > result)
                        result = copyCounter;
                }
            }

            return result;
        }

        /// <summary>
        /// Strips one trailing suffix and counter: "Bolt Copy-2" becomes "Bolt", but "Bolt Copy
        /// Copy" only becomes "Bolt Copy".
        /// </summary>
        private string GetOriginalName(string name)
        {
            return Regex.Replace(name, _pattern, "");
        }
    }
}
