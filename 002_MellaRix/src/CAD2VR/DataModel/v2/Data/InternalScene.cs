using System.Collections.Generic;
using CAD2VR.DataModel.v2.Data.AssemblyTree;
using MellaRix;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data
{
    /// <summary>
    /// Root of a serialized scene. Filepath has no ProtoMember, so it is not written and comes back
    /// empty after loading.
    /// </summary>
    [ProtoContract]
    public class InternalScene : IData
    {

        /// <summary>
        /// Base identtification number for unused numbers to be assigned to components
        /// </summary>
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        /// <summary>
        /// An array of assemblies
        /// </summary>
        [ProtoMember(2)]
        public InternalAssemblyTree[] AssemblyTrees { get; set; }

        /// <summary>
        /// The single parts of all assemblies that need changing individually
        /// </summary>
        [ProtoMember(3)]
        public Dictionary<int, InternalNode> PartsLibrary { get; set; }

        /// <summary>
        /// The original path to the scene
        /// </summary>
        public string Filepath { get; set; }

        /// <summary>
        /// Sets non-null defaults so a freshly loaded or new scene can be walked without null
        /// checks.
        /// </summary>
        public InternalScene()
        {
            AssemblyTrees = new InternalAssemblyTree[0];
            Filepath = "";
            PartsLibrary = new Dictionary<int, InternalNode>();
        }

        /// <summary>
        /// Uses the passed array as it is, without copying it. The parts library starts empty.
        /// </summary>
        public InternalScene(string filepath, params InternalAssemblyTree[] assemblies)
        {
            AssemblyTrees = assemblies;
            Filepath = filepath;
            PartsLibrary = new Dictionary<int, InternalNode>();
        }
    }
}
