/*
 * Builds a tree of converted CAD nodes: each node keeps its source node and body handles, the
 * meshes, polylines, texts and color produced from them, and children in a ThreadSafeList that
 * AddChild links back through Parent. Dispose releases the two handles and drops the parent and
 * mesh references.
 */
using System;
using System.Collections.Generic;
using CAD2VR.CADImport.Threaded;
using CAD2VR.CADImport.Util;
using LorneNex;

namespace CAD2VR.CADImport.Conversion.Threaded.InternalContainers
{
    public class VirtualNode : IDisposable
    {
        private ThreadSafeList<VirtualNode> children = null;
        public VirtualNode Parent { get; set; } = null;
        public uint ID { get; set; }

        public IDtk_Node DtkNode { get; set; } = null;
        public IDtk_Body DtkBody { get; set; } = null;

        public List<VirtualMesh[]> Meshes { get; set; } = null;
        public List<VirtualPolyline[]> Polylines { get; set; } = null;
        public VirtualText[] Texts { get; set; } = null;
        public int[] Color { get; set; } = null;
        public VirtualComponent VirtualComponent { get; set; } = null;

        public int InternalNodeId { get; set; }
        public string Name { get; set; }

        public TransformConverter PMITransform { get; set; }

        public VirtualNode()
        {
            children = new ThreadSafeList<VirtualNode>();
            Meshes = new List<VirtualMesh[]>();
            Polylines = new List<VirtualPolyline[]>();
        }

        /// <summary>
        /// Returns the list held by this node rather than a copy, so changes made through it affect
        /// this node directly.
        /// </summary>
        public ThreadSafeList<VirtualNode> GetChildren()
        {
            return children;
        }

        public void AddChild(VirtualNode node)
        {
            children.Add(node);
            // Parent is overwritten on each call, so a node added under two parents reports only
            // the latest one.
            node.Parent = this;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // When called with false, nothing is released or cleared.
            if (disposing)
            {
                if (DtkBody != null) DtkBody.Dispose();
                if (DtkNode != null) DtkNode.Dispose();
                Parent = null;
                Meshes = null;
            }
        }
    }
}
