/*
 * Implements an undoable duplicate operation for selected components of a CAD scene: Execute
 * copies each selected item in the data model through the factory and in the Unity scene, and Undo
 * removes those copies again. Execute runs a fixed sequence: deselect the originals, clear the
 * per-run lists, copy recursively, then register the copies with the layer, isolation, user-change
 * and selection systems. The recursive copy fills four lists that every later step and Undo read,
 * and the copy and original script lists are filled in pairs, so index i in one matches index i in
 * the other. Selecting a root component copies its whole assembly tree instead. Only the two ID
 * lists are serialized with protobuf; the object lists exist only in memory.
 */
using System;
using System.Collections.Generic;
using CAD2VR.CADImport;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using ProtoBuf;
using MellaRix.LayerManagement;
using MellaRix.ColliderGeneration;
using MellaRix.PostImport;
using MellaRix.Selection;
using MellaRix.Tools.Isolated;
using MellaRix.UI;
using UIWidgets;
using UnityEngine;

namespace MellaRix.Tools
{
    /// <summary>
    /// Serialized with protobuf-net; only members tagged ProtoMember are stored, so the object
    /// lists below exist only after Execute has run in this process.
    /// </summary>
    [ProtoContract]
    public class DuplicateCommand : Command
    {
        private bool _duplicationIsToggle { get; set; } = true;

        /// <summary>
        /// IDs of the top-level items to copy, as filtered by the constructor; OverwriteList makes
        /// deserialization replace the list rather than append to it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public List<int> SelectedObjects { get; set; }
        /// <summary>
        /// Filled by GetDuplicates with the AssemblyID of every copied Part or Group, not only the
        /// top-level ones; recreated empty at the start of each Execute.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        public List<int> DuplicateObjects { get; set; }

        /// <summary>
        /// Data-model records for every copied component, assemblies included, kept so Undo can
        /// unlink them from their parents and from the data map.
        /// </summary>
        private List<InternalComponent> _duplicateInternalComponents;
        /// <summary>
        /// Unity objects of whole assembly trees that were copied because a root was selected; Undo
        /// removes them from the scene's tree array.
        /// </summary>
        private List<AssemblyTreeScript> _duplicateAssemblyTree;
        /// <summary>
        /// Copied Part and Group scripts, paired index for index with _originalComponentScripts;
        /// DuplicateIsolationState relies on this pairing.
        /// </summary>
        public List<ComponentScript> _duplicateComponentScripts;
        private List<ComponentScript> _originalComponentScripts;

        /// <summary>
        /// Parameterless constructor used when protobuf-net creates the command during
        /// deserialization.
        /// </summary>
        public DuplicateCommand() { }

        /// <summary>
        /// Keeps only IDs that resolve to a live Unity object and whose parent is not reported as
        /// selected, so a selected child is copied once as part of its selected ancestor rather
        /// than twice. Example: selecting an assembly and one of its parts keeps only the assembly.
        /// </summary>
        public DuplicateCommand(List<int> selectedObjects)
        {
            SelectedObjects = new List<int>();

            for (int i = 0; i < selectedObjects.Count; i++)
            {
                // Both lookups must succeed; an unknown ID is dropped without any message.
                if (Singleton<UnityObjectManager>.Instance.GetByID(selectedObjects[i]) == null) continue;

                if (!Singleton<UnityObjectManager>.Instance.TryGetByID(selectedObjects[i], out Transform model)) continue;

                ComponentScript componentScript = model.GetComponentScript();

                if (Singleton<SelectionManager>.Instance.IsParentSelected(componentScript)) continue;

                SelectedObjects.Add(selectedObjects[i]);
            }
        }

        /// <summary>
        /// Returns false with no side effects when the constructor kept no IDs. The order matters:
        /// the originals are deselected before copying, the lists are reset before Duplicate fills
        /// them, and the layer, isolation and user-change steps read those lists, so they must come
        /// after the copy.
        /// </summary>
        public override bool Execute()
        {
            if (SelectedObjects.Count == 0) return false;

            DuplicateObjects = new List<int>();

            DeselectSelectedObject();

            ResetComponent();

            DuplicateSelectedObjects();

            NotifyLayerManager();

            DuplicateIsolationState();

            ApplyUserChanges();

            if (_duplicateComponentScripts != null)
            {

                // Also fills DuplicateObjects as a side effect.
                List<ComponentScript> parentsToSelect = GetDuplicates();

                // Admins get the top-level copies selected; other users only get the selection
                // manager resynchronized.
                if (UserPermissions.IsAdmin)
                {
                    SelectDuplicates(parentsToSelect);
                }
                else
                {
                    Singleton<SelectionManager>.Instance.Synchronize();
                }
            }

            if (_duplicationIsToggle) _duplicationIsToggle = false;

            return true;
        }

        /// <summary>
        /// Starts each run with empty lists so a second Execute does not mix in copies from an
        /// earlier run.
        /// </summary>
        private void ResetComponent()
        {
            _duplicateComponentScripts = new List<ComponentScript>();
            _originalComponentScripts = new List<ComponentScript>();
            _duplicateInternalComponents = new List<InternalComponent>();
            _duplicateAssemblyTree = new List<AssemblyTreeScript>();
        }

        /// <summary>
        /// Deselects the originals in the assembly tree UI; IDs that no longer resolve are skipped.
        /// </summary>
        private void DeselectSelectedObject()
        {
            for (int i = 0; i < SelectedObjects.Count; i++)
            {
                ComponentScript objToUnselect = Singleton<UnityObjectManager>.Instance.GetComponentByID(SelectedObjects[i]);

                if (objToUnselect == null) continue;

                Singleton<AssemblyTreeDesktop>.Instance.Deselect(objToUnselect);
            }
        }

        /// <summary>
        /// Records every copy's ID in DuplicateObjects and returns only the copies whose parent is
        /// not itself a copy. Example: copying group G with part P yields G' and P'; P' has G' as
        /// parent and G' is in the list, so only G' is returned.
        /// </summary>
        private List<ComponentScript> GetDuplicates()
        {
            List<ComponentScript> pScriptsToSelect = new List<ComponentScript>();

            for (int i = 0; i < _duplicateComponentScripts.Count; i++)
            {
                DuplicateObjects.Add(_duplicateComponentScripts[i].AssemblyID);

                if (!_duplicateComponentScripts.Contains(_duplicateComponentScripts[i].ParentComponent))
                {
                    pScriptsToSelect.Add(_duplicateComponentScripts[i]);
                }
            }

            return pScriptsToSelect;
        }

        /// <summary>
        /// The first item replaces the current selection (keepSelection false) and later items are
        /// added to it. When the tree UI's Select returns false, the selection manager selects the
        /// object directly instead.
        /// </summary>
        private void SelectDuplicates(List<ComponentScript> parentsToSelect)
        {
            for (int i = 0; i < parentsToSelect.Count; i++)
            {
                bool keepSelection = i != 0;
                if (Singleton<AssemblyTreeDesktop>.Instance.Select(parentsToSelect[i], keepSelection)) continue;
                Singleton<SelectionManager>.Instance.SelectObject(parentsToSelect[i]);
            }
        }

        private void DuplicateSelectedObjects()
        {
            for (int i = 0; i < SelectedObjects.Count; i++)
            {
                Duplicate(SelectedObjects[i]);
            }
        }

        private void NotifyLayerManager()
        {
            for (int i = 0; i < _duplicateComponentScripts.Count; i++)
            {
                Singleton<LayerManager>.Instance.AddObjectRecursive(_duplicateComponentScripts[i].gameObject);
            }
        }

        /// <summary>
        /// Does nothing unless some isolation is active; otherwise each copy whose original is
        /// isolated is isolated too, found through the index pairing of the two script lists.
        /// </summary>
        private void DuplicateIsolationState()
        {
            if (!Singleton<IsolatedManager>.Instance.IsThereIsolation) return;

            for (int i = 0; i < _originalComponentScripts.Count; i++)
            {
                if (!Singleton<IsolatedManager>.Instance.IsIsolated(_originalComponentScripts[i])) continue;

                Singleton<IsolatedManager>.Instance.ActiveComponentIsolatedTool(_duplicateComponentScripts[i]);
            }
        }

        /// <summary>
        /// Applies stored transform and visibility changes to each copy; a copy with its own color
        /// annotation gets that color, otherwise it takes the color annotations of its parents.
        /// </summary>
        private void ApplyUserChanges()
        {
            var userChangeApplier = new UserChangeApplier();
            var colorCommandBehavior = new ColorCommandBehavior();
            for (var i = 0; i < _duplicateComponentScripts.Count; i++)
            {
                userChangeApplier.ApplyTransform(_duplicateComponentScripts[i]);
                userChangeApplier.ApplyVisibility(_duplicateComponentScripts[i]);
                if (_duplicateComponentScripts[i].HasColorAnnotation())
                {
                    userChangeApplier.ApplyColor(_duplicateComponentScripts[i]);
                }
                else
                {
                    colorCommandBehavior.SetParentColorAnnotations(_duplicateComponentScripts[i]);
                }
                
            }
        }

        /// <summary>
        /// Reverses Execute in three passes: Unity objects of copied Parts and Groups, then copied
        /// assembly trees, then the data-model records, and finally the factory is recalculated. It
        /// works only on the lists filled by Execute in this session.
        /// </summary>
        public override bool Undo()
        {
            foreach (var componentScript in _duplicateComponentScripts)
            {
                Singleton<ComponentUtility>.Instance.DeselectComponent(componentScript);

                // UnityEngine.Object converts to false once destroyed, so copies whose object is
                // already gone are only deselected.
                if (componentScript)
                {
                    DestroyComponentScriptReferences(componentScript);
                    Singleton<AssemblyTreeDesktop>.Instance.RemoveNode(componentScript);
                    UnityEngine.Object.Destroy(componentScript.gameObject);
                }
            }

            foreach (var tree in _duplicateAssemblyTree)
            {
                DestroyAssemblyTree(tree);
            }

            foreach (InternalComponent duplicateComponent in _duplicateInternalComponents)
            {
                DestroyInternalComponent(duplicateComponent);
            }

            Singleton<DataManager>.Instance.RecalculateFactory();

            return true;
        }

        /// <summary>
        /// Cuts a component's links to its parent and removes it from the collider and layer
        /// managers; shared by the component and the tree removal paths.
        /// </summary>
        private void DestroyComponentScriptReferences(ComponentScript component)
        {
            Singleton<ComponentUtility>.Instance.RemovingLinksWithParent(component);
            Singleton<ColliderManager>.Instance.DestroyComponent(component);
            Singleton<LayerManager>.Instance.RemoveObjectRecursive(component.gameObject);
        }

        /// <summary>
        /// Removes a copied tree from the scene data: its record leaves the scene's AssemblyTrees
        /// array, which is rebuilt through a list, its CadFilePath is cleared, its ID is dropped
        /// from the data map and transform cache, and then its UI node, references and GameObject
        /// are removed. If the reader has no cached record, the array is rebuilt unchanged and the
        /// rest of the cleanup still runs.
        /// </summary>
        private void DestroyAssemblyTree(AssemblyTreeScript tree)
        {
            var sceneReader = Singleton<DataManager>.Instance.GetReader();

            InternalAssemblyTree toRemove = null;
            if (sceneReader.IsCached(tree.AssemblyID))
            {
                toRemove = sceneReader.GetById<InternalAssemblyTree>(tree.AssemblyID);
            }

            Dictionary<int, IData> dataMap = sceneReader.GetDataMap();

            InternalScene scene = sceneReader.Scene;
            var trees = scene.AssemblyTrees.ToObservableList(true);

            if (toRemove != null)
                trees.Remove(toRemove);

            scene.AssemblyTrees = trees.ToArray();

            if (toRemove != null)
                toRemove.CadFilePath = "";

            if (dataMap.ContainsKey(tree.AssemblyID))
                dataMap.Remove(tree.AssemblyID);

            Singleton<UnityObjectManager>.Instance.RemoveFromTransformCache(tree.AssemblyID);
            // The UI node belongs to the script on the tree's first child transform, so the tree
            // is expected to have at least one child.
            Singleton<AssemblyTreeDesktop>.Instance.RemoveNode(tree.transform.GetChild(0).GetComponentScript());

            DestroyComponentScriptReferences(tree);

            UnityEngine.Object.Destroy(tree.gameObject);
        }

        /// <summary>
        /// Undoes the data side of one copied component: unlinks it from its parent's Children and
        /// removes its ID from the data map and transform cache. If no component script is found
        /// for its ID, nothing is removed.
        /// </summary>
        private void DestroyInternalComponent(InternalComponent comp)
        {
            if (comp == null)
            {
                Debug.LogError("Internal Component is already null");
                return;
            }
            int assemblyId = comp.AssemblyID;

            var sceneReader = Singleton<DataManager>.Instance.GetReader();
            Dictionary<int, IData> dataMap = sceneReader.GetDataMap();

            if (!Singleton<ComponentUtility>.Instance.TryGetComponentScript(assemblyId, out ComponentScript originalComponentScript))
            {
                return;
            }

            int parentId = originalComponentScript.ParentComponent.AssemblyID;

            // The parent is resolved with the same rule DuplicateComponent used when inserting: an
            // Assembly whose only child is a Part hands off to that Part, so the copy is removed
            // from the list it was actually added to.
            if (dataMap.ContainsKey(parentId) && IsParentComponent(assemblyId))
            {
                InternalComponent parentComponent =
                    sceneReader.GetById<InternalComponent>(parentId);

                if (parentComponent != null &&
                    parentComponent.ComponentType == ComponentType.Assembly &&
                    parentComponent.Children.Count == 1 &&
                    parentComponent.Children[0].ComponentType == ComponentType.Part)
                {
                    parentComponent = sceneReader.GetById<InternalComponent>(parentComponent.Children[0].AssemblyID);
                }

                if (parentComponent.Children.Contains(comp))
                {
                    parentComponent.Children.Remove(comp);
                }
            }


            if (dataMap.ContainsKey(assemblyId))
                dataMap.Remove(assemblyId);

            Singleton<UnityObjectManager>.Instance.RemoveFromTransformCache(assemblyId);
        }

        /// <summary>
        /// True only when a script exists for the ID and that script has a parent component.
        /// </summary>
        private bool IsParentComponent(int assemblyID)
        {
            if (!Singleton<UnityObjectManager>.Instance.TryGetByID(assemblyID, out ComponentScript componentScript))
                return false;

            return componentScript.ParentComponent != null;
        }

        /// <summary>
        /// Copies one selected item: an InternalAssemblyTree record is refused, a root component is
        /// copied together with its whole assembly tree, and any other component is copied under
        /// its original's parent with isFirst set, so the top copy gets a resolved " Copy" name.
        /// </summary>
        private void Duplicate(int toDuplicateId)
        {
            if (!Singleton<UnityObjectManager>.Instance.TryGetByID(toDuplicateId, out ComponentScript toDuplicateComponent))
            {
                return;
            }

            var dataManager = Singleton<DataManager>.Instance;
            var factory = dataManager.GetFactory();

            var original = factory.GetById<IData>(toDuplicateComponent.AssemblyID);
            //The acutal element selected is the root, but the original being passed is the AssemblyTree component which cannot be  positioned under
            if (original is InternalAssemblyTree)
            {
                Debug.LogError("The element is InternalAssemblyTree and cannot be duplicated. The element cannot be selected , check the selection process.");
                return;
            }

            var originalInternalComponent = original as InternalComponent;
            if (IsAssemblyTreeRoot(originalInternalComponent))
                return;

            var parentID = toDuplicateComponent.ParentComponent.AssemblyID;
            DuplicateComponent(originalInternalComponent, parentID, false, true);
        }

        /// <summary>
        /// Besides answering, this duplicates the matching tree as a side effect, so calling it is
        /// itself a copy step; it returns false when the component is no tree's root.
        /// </summary>
        private bool IsAssemblyTreeRoot(InternalComponent original)
        {
            var scene = Singleton<DataManager>.Instance.GetReader().Scene;
            for (int i = 0; i < scene.AssemblyTrees.Length; i++)
            {
                var aT = scene.AssemblyTrees[i];
                if (aT.Root == original)
                {
                    DuplicateAssemblyTree(aT);
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// With isScene true the scene itself is the parent data and parentID is not looked up.
        /// </summary>
        private Transform CreateObject(int objectID, int parentID, bool isScene)
        {
            var sceneReader = Singleton<DataManager>.Instance.GetReader();
            var objectData = sceneReader.GetById<IData>(objectID);
            var parentData = !isScene ? sceneReader.GetById<IData>(parentID) : sceneReader.Scene;
            return Singleton<UnityObjectManager>.Instance.CreateObject(objectData, parentData);
        }

        /// <summary>
        /// Creates a new tree from the same CAD file path, gives it fresh copies of the original's
        /// user changes, places its Unity object under the scene with the original's local
        /// position, rotation and scale, then copies the root component under it and adds the tree
        /// to the UI.
        /// </summary>
        private void DuplicateAssemblyTree(InternalAssemblyTree assemblyTree)
        {
            var factory = Singleton<DataManager>.Instance.GetFactory();
            InternalTransformation internalTransformation = null;
            InternalUserChanges internalUserChanges = null;
            if (assemblyTree.UserChanges != null)
            {
                if (assemblyTree.UserChanges.Transformation != null)
                {
                    //copying transformation to avoid having same reference in order to enable undo
                    internalTransformation = new InternalTransformation(
                        assemblyTree.UserChanges.Transformation.Position,
                        assemblyTree.UserChanges.Transformation.Rotation,
                        assemblyTree.UserChanges.Transformation.Scale);
                }

                //copying userchanges to avoid having same reference in order to enable undo
                internalUserChanges = new InternalUserChanges(
                    assemblyTree.UserChanges.Enabled,
                    internalTransformation,
                    assemblyTree.UserChanges.CustomColor,
                    assemblyTree.UserChanges.Graspable);
            }

            // Without a stored transformation, a fixed default rotation array is passed.
            float[] rotation = internalTransformation != null
                ? UnityConverter.ConvertRotation(internalTransformation.GetRotation(), true)
                : new float[] { 1, 0, 0, 0 };
            var assemblyTreeID = factory.AddAssemblyTree(assemblyTree.CadFilePath, rotation, ScaleUnit.Meter); //Create a new assemblytree

            var scene = factory.Scene;
            // Relies on AddAssemblyTree having appended the new tree as the last element of the
            // scene's array.
            scene.AssemblyTrees[scene.AssemblyTrees.Length - 1].UserChanges = internalUserChanges;

            var assemblyTreeScript = CreateObject(assemblyTreeID, factory.Scene.AssemblyID, true).GetComponent<AssemblyTreeScript>();

            var originalScript = Singleton<UnityObjectManager>.Instance.GetByID(assemblyTree.AssemblyID);
            assemblyTreeScript.transform.localPosition = originalScript.transform.localPosition;
            assemblyTreeScript.transform.localRotation = originalScript.transform.localRotation;
            assemblyTreeScript.transform.localScale = originalScript.transform.localScale;

            var originalComponent = assemblyTree.Root;

            // isFromDupAssemblyTree is true, so parts inside the copied tree get no DuplicateNode
            // calls of their own; InsertAssembly below adds the tree to the UI as a whole.
            DuplicateComponent(originalComponent, assemblyTreeID, true, true);

            _duplicateAssemblyTree.Add(assemblyTreeScript);

            AddDuplicateToAssemblyTreeUI(originalScript.GetComponent<AssemblyTreeScript>(), assemblyTreeScript, true);
        }

        /// <summary>
        /// Recursively copies a component record and builds its Unity object under parentID. Only
        /// the first call gets a resolved " Copy" name; children keep their original names because
        /// the recursive call leaves isFirst false. Only Part and Group copies enter the script
        /// lists and the UI.
        /// </summary>
        private void DuplicateComponent(InternalComponent originalInternalComp, int parentID, bool isFromDupAssemblyTree, bool isFirst = false)
        {
            var factory = Singleton<DataManager>.Instance.GetFactory();

            var parentComponent = factory.GetById<InternalComponent>(parentID);
            // An Assembly whose only child is a Part is skipped over and the copy is placed under
            // that Part instead; DestroyInternalComponent applies the same rule on undo.
            if (parentComponent != null
                && parentComponent.ComponentType == ComponentType.Assembly
                && parentComponent.Children.Count == 1
                && parentComponent.Children[0].ComponentType == ComponentType.Part)
            {
                parentID = parentComponent.Children[0].AssemblyID;
            }

            string componentName = originalInternalComp.Name;

            if (isFirst)
            {
                var nameResolver = new DuplicateNameResolver(factory, " Copy");
                componentName = nameResolver.ResolveName(originalInternalComp.AssemblyID, parentID);
            }

            var duplicateID = factory.DuplicateComponent(componentName, originalInternalComp.AssemblyID, parentID);
            var duplicateComponent = factory.GetById<InternalComponent>(duplicateID);

            // Copies are always left not graspable.
            if (duplicateComponent.Graspable)
                duplicateComponent.Graspable = false;

            // Recorded before the Unity object is built, so Undo can remove the record even if a
            // later step returns early.
            _duplicateInternalComponents.Add(duplicateComponent);

            var newModel = CreateObject(duplicateID, parentID, false);
            var newModelComponentScript = newModel.GetComponentScript();
            // Registers the new object in the cache if CreateObject did not already do so.
            if (!Singleton<UnityObjectManager>.Instance.IsCached(newModelComponentScript.AssemblyID))
                Singleton<UnityObjectManager>.Instance.AddComponent(newModelComponentScript.AssemblyID, newModel);
            //Only for groups and parts because assemblytree is duplicated using the other method
            bool isComponentType = duplicateComponent.ComponentType == ComponentType.Part || duplicateComponent.ComponentType == ComponentType.Group;
            if (isComponentType)
            {
                if (!Singleton<UnityObjectManager>.Instance.TryGetByID(originalInternalComp.AssemblyID, out ComponentScript originalComponentScript))
                {
                    // When the original has no script, this return also skips copying its
                    // children.
                    return;
                }

                AddDuplicateToAssemblyTreeUI(originalComponentScript, newModelComponentScript, isFromDupAssemblyTree);

                _duplicateComponentScripts.Add(newModelComponentScript);
                _originalComponentScripts.Add(originalComponentScript);
            }

            // Children are visited from last to first, and each is copied under the new
            // duplicateID.
            for (int i = originalInternalComp.Children.Count - 1; i >= 0; i--)
            {
                var child = originalInternalComp.Children[i];
                DuplicateComponent(child, duplicateID, isFromDupAssemblyTree);
            }
            
        }

        /// <summary>
        /// A copied tree is inserted into the UI whole; any other copy gets its own UI node only
        /// when it is a Part and not inside a copied tree, so Groups get no node here.
        /// </summary>
        private void AddDuplicateToAssemblyTreeUI(ComponentScript original, ComponentScript duplicate, bool isFromDupAssemblyTree)
        {
            if (duplicate is AssemblyTreeScript assemblyTreeScript)
            {
                Singleton<AssemblyTreeDesktop>.Instance.InsertAssembly(assemblyTreeScript);
                return;
            }

            if (original.ComponentType == ComponentType.Part && !isFromDupAssemblyTree)
            {
                Singleton<AssemblyTreeDesktop>.Instance.DuplicateNode(original, duplicate, true);
            }
        }
    }
}
