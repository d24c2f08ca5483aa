using System;
using System.Collections.Generic;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// An FBX document as read from (or written to) a file: its top-level nodes and its version.
    /// </summary>
    public class FBXData
    {
        public List<Node> Nodes { get; set; } = new List<Node>();

        public FbxVersion Version { get; set; } = FbxVersion.v7_4;
    }

    /// <summary>
    /// One node of the FBX tree: a name, its property values (numbers, strings, arrays, raw
    /// bytes) and its child nodes. Object names are kept in the text form "Class::Name".
    /// </summary>
    public class Node
    {
        public string Name { get; set; } = "";

        public List<object> Properties { get; set; } = new List<object>();

        public List<Node> Nodes { get; set; } = new List<Node>();

        /// <summary>The object id: the first property as a number (-1 if it is none).</summary>
        public long ID => PropertyAsLong(0);

        /// <summary>The child id of a connection ("C"/"Connect") node: the second property.</summary>
        public long IDChild => PropertyAsLong(1);

        /// <summary>The parent id of a connection node: the third property.</summary>
        public long IDParent => PropertyAsLong(2);

        /// <summary>The first child node of that name, or null.</summary>
        public Node this[string name] => Nodes.Find(n => n != null && n.Name == name);

        private long PropertyAsLong(int index)
        {
            if (index >= Properties.Count)
                return -1;
            var value = Properties[index];
            switch (value)
            {
                case long l: return l;
                case int i: return i;
                case short s: return s;
                case double d: return (long)d;
                case float f: return (long)f;
                case string text when long.TryParse(text, out var parsed): return parsed;
                default: return -1;
            }
        }

        public override string ToString()
        {
            return $"{Name}: {string.Join(", ", Properties)} ({Nodes.Count} children)";
        }
    }
}
