/*
 * Scene root stored as a protobuf contract: numbered assembly trees, the source file path, a scale
 * factor and a parts library that maps part IDs to node subtrees. The library is left out of XML
 * serialization but kept in the protobuf stream. Its lookup helpers all go through IsCached, so a
 * missing ID gives false or null rather than an exception.
 */
using CAD2VR.DataModel.Data.AssemblyTree;
using MellaRix;
using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;

namespace CAD2VR.DataModel.Data
{
    [ProtoContract()]
    public class InternalScene : IData
    {
        #region Properties

        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2)]
        public InternalAssemblyTree[] AssemblyTrees { get; set; }

        [ProtoMember(3)]
        public string Filepath { get; set; }

        [ProtoMember(4)]
        [XmlIgnore]
        [ProtoMap(DisableMap = true)]
        public Dictionary<int, InternalNode> PartsLibrary { get; set; }

        [ProtoMember(5)]
        public float Scale { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Starts with no trees, an empty path, an empty library and scale 1.
        /// </summary>
        public InternalScene()
        {
            this.AssemblyTrees = new InternalAssemblyTree[0];
            this.Filepath = "";
            this.PartsLibrary = new Dictionary<int, InternalNode>();
            Scale = 1;
        }

        public InternalScene(string filepath, params InternalAssemblyTree[] assemblies)
        {
            // The passed array is stored as is; when no assemblies are given, params yields an
            // empty array.
            this.AssemblyTrees = assemblies;
            this.Filepath = filepath;
            this.PartsLibrary = new Dictionary<int, InternalNode>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Checks if the part (by PartID) is cached in the Part Library.
        /// </summary>
        public bool IsCached(int partID)
        {
            if (this.PartsLibrary.Count == 0)
            {
                return false;
            }
            return this.PartsLibrary.ContainsKey(partID);
        }

        /// <summary>
        /// Removes a part from the cache, if it is present.
        /// </summary>
        public void RemoveByID(int partID)
        {
            if (IsCached(partID))
            {
                this.PartsLibrary.Remove(partID);
            }
        }

        /// <summary>
        /// Returns the part with the PartID, if cached present.
        /// </summary>
        public InternalNode GetByID(int partID)
        {
            // A missing ID yields null instead of the KeyNotFoundException the dictionary indexer
            // would throw.
            if (IsCached(partID))
            {
                return this.PartsLibrary[partID];
            }
            else
            {
                return null;
            }
        }


        #endregion
    }
}
