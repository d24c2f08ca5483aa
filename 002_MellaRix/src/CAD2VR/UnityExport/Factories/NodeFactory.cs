/*
 * Creates the scene object for one assembly tree node. It makes a NodeScript object under the
 * given parent on the CAD layer and registers it in the transform cache under the node's ID. Its
 * LODs, texts and PMI marker are then built through the injected factories. Nodes with neither
 * children nor LOD groups get no object, and errors are logged and swallowed.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.UnityExport.ObjectScripts;
using CAD2VR.DataModel.Data.Rendered;
using MellaRix;

namespace CAD2VR.UnityExport.Factories
{
    public class NodeFactory
    {
        private ImportCache<Transform> _parents;
        private LODFactory _lodFactory;
        private TextFactory _textFactory;
        private PMIFactory _pmiFactory;

        public NodeFactory(ImportCache<Transform> importCache, LODFactory lodFactory, TextFactory textFactory, PMIFactory pmiFactory)
        {
            _parents = importCache;
            _lodFactory = lodFactory;
            _textFactory = textFactory;
            _pmiFactory = pmiFactory;
        }

        /// <summary>
        /// Returns null even on success; the new transform is recorded in the transform cache
        /// instead.
        /// </summary>
        public NodeScript CreateNode(InternalNode node, Transform parent, OverrideContainer overrideData)
        {
            try
            {
                CreateNodeObject(node, parent, overrideData);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                CCLogger.LogError($"Failed to create node \"{node.Name}\"'s construction tree in the scene ({e.Message})");
            }
            return null;
        }

        private void CreateNodeObject(InternalNode data, Transform parent, OverrideContainer overrideData)
        {
            if (data.Children.Length == 0 && data.LODGroups.Count == 0)
            {
                return;
            }
            GameObject gameObject = new GameObject(data.Name, typeof(NodeScript));
            gameObject.transform.SetParent(parent, false);
            gameObject.layer =  LayerMask.NameToLayer("CAD");
            // Any transform cached earlier under this ID is removed first, so the new object's
            // transform can be registered. Registering before the LOD, text and PMI steps lets
            // lookups in this cache by this ID during those steps find it.
            RemoveLODById(data.AssemblyID);
            _parents.Add(data.AssemblyID, gameObject.transform);
            _lodFactory.CreateLOD(data, overrideData);
            if (data.Texts != null)
            {
                for (int index = 0; index < data.Texts.Count; index++)
                {
                    _textFactory.CreateText(data.Texts[index], data, overrideData);
                }
            }

            if (data.PMI != null)
            {
                 _pmiFactory.CreatePMI(data.PMI, gameObject.transform);
            }
        }

        public void RemoveLODById(int nodeAssemblyID){
            if (_parents.IsCached(nodeAssemblyID))
            {
                _parents.Remove(nodeAssemblyID);
            }
        }
    }
}
