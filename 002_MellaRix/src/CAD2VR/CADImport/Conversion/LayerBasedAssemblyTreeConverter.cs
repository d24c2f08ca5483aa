/*
 * Builds the scene assembly for layered documents by inserting a level of layer nodes between the
 * root component and its direct children. BuildTree runs in a fixed order: reset the maps, create
 * the tree, add the root, add one catalog node per layer, recursively add the root's descendants,
 * and finally ask the scene factory to prune empty catalog children of the root. Layers must exist
 * before components so top-level components can find their layer node.
 */
using System.Collections.Generic;
using LorneNex;

namespace CAD2VR.CADImport.Conversion
{
    public class LayerBasedAssemblyTreeConverter : IAssemblyTreeConverter
    {
        /// <summary>
        /// Returns the same dictionary instance every time, and BuildTree clears it, so a reference
        /// kept from an earlier build sees the new contents.
        /// </summary>
        public Dictionary<IDtk_Component, int> ComponentAssemblyIDMap => _componentToAssemblyID;

        public LayerBasedAssemblyTreeConverter(MellaRix.ISceneFactory factory)
        {
            _sceneFactory = factory;
            _componentToAssemblyID = new Dictionary<IDtk_Component, int>();
            _layerIDToAssemblyID = new Dictionary<int, int>();

            _componentConverter = new ComponentConverter();
            // Reading ApiContainer.Api starts the API on first access, so constructing this
            // converter can throw when no valid license is active.
            _layerInfosReader = new LayerInfosReader(ApiContainer.Api);
            _layerConverter = new LayerConverter();
        }

        public void BuildTree(IDtk_MainDoc document, string path, float[] defaultRotation,
            ScaleUnit scaleFactor)
        {
            // The maps live as long as the converter; without clearing, a second build would throw
            // on duplicate Add keys.
            ResetStoredData();
            CreateAssemblyTree(path, defaultRotation, scaleFactor);
            CreateBaseLevel(document);
            CreateLayerLevel(document);
            CreateComponentLevel(document);

            RemoveUnusedLayerComponents();
        }

        private void RemoveUnusedLayerComponents()
        {
            _sceneFactory.RemoveEmptyCatalogChildren(_rootID);
        }

        private void ResetStoredData()
        {
            _componentToAssemblyID.Clear();
            _layerIDToAssemblyID.Clear();
        }

        private void CreateAssemblyTree(string path, float[] defaultRotation, ScaleUnit scaleFactor)
        {
            // _treeID parents the root component, while _rootID parents the layer nodes and
            // ungrouped top-level components.
            _treeID = _sceneFactory.AddAssemblyTree(path, defaultRotation, scaleFactor);
        }

        private void CreateBaseLevel(IDtk_MainDoc document)
        {
            IDtk_Component root = document.RootComponent();
            // Components are added here without any check of an activated attribute.
            ComponentInfo data = _componentConverter.Convert(root);
            
            _rootID = AddComponentFromComponentInfo(data, _treeID);
            _componentToAssemblyID.Add(root, _rootID);
        }

        private void CreateLayerLevel(IDtk_MainDoc document)
        {
            LayerInfo[] layer = FindLayers(document);
            AddLayerComponents(layer);
        }

        private LayerInfo[] FindLayers(IDtk_MainDoc document)
        {
            IDtk_LayerInfosSet layerInfos = _layerInfosReader.SearchLayerInfos(document);
            return _layerConverter.ConvertLayerInfos(layerInfos);
        }

        private void AddLayerComponents(LayerInfo[] layerInfos)
        {
            for (int i = 0; i < layerInfos.Length; i++)
            {
                AddLayerComponent(layerInfos[i]);
            }
        }

        private void AddLayerComponent(LayerInfo layer)
        {
            // Layer nodes carry only a name, the CATALOG type and visible = true, with no
            // transform or color.
            int assemblyID = _sceneFactory.AddComponent(layer.Name, ComponentType.CATALOG, true, _rootID);
            // Keyed by layer ID; two layers with the same ID make Add throw.
            _layerIDToAssemblyID.Add(layer.DtkID, assemblyID);
        }

        private void CreateComponentLevel(IDtk_MainDoc document)
        {
            IDtk_Component root = document.RootComponent();
            int childCount = root.GetNumChildren();

            // The root itself was added in CreateBaseLevel, so only its children are walked here.
            for (int i = 0; i < childCount; i++)
                AddComponent(root.GetChild(i), _rootID);
        }

        private void AddComponent(IDtk_Component component, int parentID)
        {
            ComponentInfo data = _componentConverter.Convert(component);
            var layerBasedParentID = GetLayerBasedParentID(component, parentID);
            int assemblyID = AddComponentFromComponentInfo(data, layerBasedParentID);
            _componentToAssemblyID.Add(component, assemblyID);
            
            int childCount = component.GetNumChildren();
            for (int i = 0; i < childCount; i++)
            {
                // Recursion goes as deep as the component tree.
                AddComponent(component.GetChild(i), assemblyID);
            }
        }

        private int GetLayerBasedParentID(IDtk_Component component, int parentID)
        {
            // Only components directly under the root are regrouped; deeper ones keep their
            // converted parent.
            if (!IsRootID(parentID))
                return parentID;
            
            // E.g. a top-level component on layer 5, with layer 5 mapped to node 42, goes under
            // 42; a layer with no node leaves it under the root.
            int currentLayer = GetComponentLayer(component);
            if (DoesLayerComponentExist(currentLayer))
                return GetLayerComponentID(currentLayer);
            
            return parentID;
        }

        private static int GetComponentLayer(IDtk_Component component)
        {
            return component.GetInfos().GetLayer();
        }

        private int GetLayerComponentID(int currentLayer)
        {
            return _layerIDToAssemblyID[currentLayer];
        }

        private bool DoesLayerComponentExist(int currentLayer)
        {
            return _layerIDToAssemblyID.ContainsKey(currentLayer);
        }

        private bool IsRootID(int parentID)
        {
            return parentID == _rootID;
        }

        private int AddComponentFromComponentInfo(ComponentInfo data, int parentID)
        {
            return _sceneFactory.AddComponent(data.Name, data.Transform.Translation, data.Transform.Rotation,
                data.Transform.Scale, data.Color, data.Type, data.Visibility, parentID);
        }
        
        private MellaRix.ISceneFactory _sceneFactory;
        private ComponentConverter _componentConverter;
        private LayerInfosReader _layerInfosReader;
        private LayerConverter _layerConverter;
        private int _treeID;
        private int _rootID;
        /// <summary>
        /// Maps each document layer ID to the scene ID of its catalog node; filled in
        /// CreateLayerLevel and read by GetLayerBasedParentID.
        /// </summary>
        private Dictionary<int, int> _layerIDToAssemblyID;
        private Dictionary<IDtk_Component, int> _componentToAssemblyID;

        private struct AssemblyTreeStackItem
        {
            public Dtk_Component dtkComponent;
            public int parentId;

            public AssemblyTreeStackItem(Dtk_Component dtkComponent, int parentId)
            {
                this.dtkComponent = dtkComponent;
                this.parentId = parentId;
            }
        }
    }
}
