using System.IO;
using MellaRix.Commands;
using MellaRix.Tools;
using ProtoBuf;

namespace MellaRix
{
    /// <summary>
    /// An undoable user action. Commands are sent to the other co-op peers as protobuf bytes, so each
    /// subclass is registered here with a fixed include tag that must never change or be reused.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(MovementCommand))]
    [ProtoInclude(101, typeof(ColorAnnotationCommand))]
    [ProtoInclude(102, typeof(DeleteComponentCommand))]
    [ProtoInclude(103, typeof(DuplicateCommand))]
    [ProtoInclude(104, typeof(GroupComponentsCommand))]
    [ProtoInclude(105, typeof(ResetColorCommand))]
    [ProtoInclude(106, typeof(ResetCommand))]
    [ProtoInclude(107, typeof(ScalingCommand))]
    [ProtoInclude(108, typeof(ShowHideCommand))]
#if CATIACONNECTION
    [ProtoInclude(109, typeof(IsolatedCommand))]
#endif
    public abstract class Command
    {
        /// <summary>
        /// Applies the action; false when nothing could be applied (the command is then not
        /// put on the undo stack).
        /// </summary>
        public abstract bool Execute();

        /// <summary>
        /// Reverts what Execute applied.
        /// </summary>
        public abstract bool Undo();

        /// <summary>
        /// The command with its concrete type, as protobuf bytes.
        /// </summary>
        public byte[] Serialize()
        {
            Networking.SerializationUtility.InitializeRuntimeModel();
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, this);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Rebuilds a command of the concrete type that Serialize wrote.
        /// </summary>
        public static Command Deserialize(byte[] data)
        {
            Networking.SerializationUtility.InitializeRuntimeModel();
            using (var stream = new MemoryStream(data))
            {
                return Serializer.Deserialize<Command>(stream);
            }
        }
    }
}
