/*
 * A construction tree node holding child nodes and meshes in arrays, serialized by protobuf-net
 * under field numbers 1-4. It also has a SerializationInfo constructor and GetObjectData that
 * store the same four members under the keys "aID", "c", "m" and "n"; both must use the same keys
 * for data to round trip.
 */
using CAD2VR.DataModel.v1.Data.Rendered;
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;

namespace CAD2VR.DataModel.v1.Data.AssemblyTree
{
    [ProtoContract]
    public class InternalNode : MellaRix.IData
    {
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2)]
        public string name { get; set; }

        [ProtoMember(3)]
        public InternalNode[] children { get; set; }

        [ProtoMember(4)]
        public InternalMesh[] meshes { get; set; }


        public InternalNode()
        {
            children = new InternalNode[0];
            meshes = new InternalMesh[0];
            name = "";
        }

        internal void AddChild(InternalNode node)
        {
            // The arrays have a fixed size, so each add copies them into a list and back into a
            // new array. Adding n items one at a time therefore copies O(n²) elements in total.
            var temp = new List<InternalNode>(children);
            temp.Add(node);
            children = temp.ToArray();
        }

        internal void AddMesh(InternalMesh mesh)
        {
            var temp = new List<InternalMesh>(meshes);
            temp.Add(mesh);
            meshes = temp.ToArray();
        }


        //Custom serialization functionionality

        protected InternalNode(SerializationInfo info, StreamingContext ctxt)
        {
            // Reads back exactly the keys GetObjectData writes; SerializationInfo.GetValue throws
            // if a key is missing.
            this.AssemblyID = (int)info.GetValue("aID", typeof(int));
            this.children = (InternalNode[])info.GetValue("c", typeof(InternalNode[]));
            this.meshes = (InternalMesh[])info.GetValue("m", typeof(InternalMesh[]));
            this.name = (string)info.GetValue("n", typeof(string));

        }

        //Method used to serialize the object data
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("aID", this.AssemblyID);
            // ToArray stores fresh arrays, so later changes to this node's arrays do not alter
            // data already written; the child nodes and meshes themselves are shared.
            info.AddValue("c", this.children.ToArray());
            info.AddValue("m", this.meshes.ToArray());
            info.AddValue("n", this.name);

        }
    }
}
