/*
 * Name and color of a material, settable only within this assembly; it carries no protobuf
 * attributes.
 */
using ProtoBuf;

namespace CAD2VR.DataModel.Data.Rendered
{
    public class InternalMaterial
    {
        public string Name { get; internal set; }

        public InternalColor Color { get; internal set; }

        public InternalMaterial()
        {

        }
    }
}
