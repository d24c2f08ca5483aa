/*
 * Holds a version-one scene as a protobuf contract: a numeric ID, an array of assembly trees and
 * the path the scene came from.
 */
using CAD2VR.DataModel.v1.Data.AssemblyTree;
using MellaRix;
using ProtoBuf;

namespace CAD2VR.DataModel.v1.Data
{
    [ProtoContract]
    public class InternalScene : IData
    {

        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2)]
        public InternalAssemblyTree[] assemblyTrees { get; set; }

        /// <summary>
        /// The original path to the scene
        /// </summary>
        [ProtoMember(3)]
        public string filepath { get; set; }

        /// <summary>
        /// With no arguments the scene starts with an empty tree array and an empty path, so
        /// neither member is null.
        /// </summary>
        public InternalScene()
        {
            assemblyTrees = new InternalAssemblyTree[0];
            filepath = "";
        }

        /// <summary>
        /// The params array is stored by reference, not copied. A call with no trees gives an empty
        /// array.
        /// </summary>
        public InternalScene(string filepath, params InternalAssemblyTree[] assemblies)
        {
            assemblyTrees = assemblies;
            this.filepath = filepath;
        }
    }
}
