using System.Collections.Generic;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// One object of the FBX object graph while the scene is built: its file id, its scene id
    /// (<see cref="IntID"/>), its kind, its transform node and its parent and child objects.
    /// </summary>
    public class ComponentsContainer
    {
        public ComponentsContainer(long id, string name, TypePropertis type = TypePropertis.None)
        {
            ID = id;
            Name = name;
            Type = type;
            Node = new NodeBasic { Name = name };
        }

        /// <summary>The id in the file.</summary>
        public long ID { get; }

        /// <summary>The id of the scene component created for it (0 until then).</summary>
        public int IntID { get; set; }

        public string Name { get; set; }

        public TypePropertis Type { get; set; }

        /// <summary>Local and global transform; its parent is the parent object's node.</summary>
        public NodeBasic Node { get; set; }

        public ComponentsContainer Parent { get; set; }

        public List<ComponentsContainer> Child { get; } = new List<ComponentsContainer>();

        /// <summary>True for a model that has both a mesh and child models.</summary>
        public bool MultiParent { get; set; }

        /// <summary>The materials connected to the model, in connection order.</summary>
        public List<FBXMaterial> Material { get; set; }

        /// <summary>The model's materials (an empty list when it has none).</summary>
        public List<FBXMaterial> GetMaterial()
        {
            return Material ?? new List<FBXMaterial>();
        }

        public override string ToString()
        {
            return $"{Type} {ID} \"{Name}\" ({Child.Count} children)";
        }
    }
}
