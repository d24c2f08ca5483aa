/*
 * Stores one named teleport target as a protobuf contract with numbered ID, name, position and
 * rotation fields; OnChange has no ProtoMember and is not serialized. The full constructor and
 * both update methods raise the manager's ChangeTeleportPoint event with the point's ID.
 */
using ProtoBuf;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Tools.Teleport
{
    [ProtoContract]
    public class PointTeleport
    {
        [ProtoMember(1)]
        public Guid PointID;
        [ProtoMember(2)]
        public string Name;
        [ProtoMember(3)]
        public Vector3 Position;
        [ProtoMember(4)]
        public Quaternion Rotation;

        public Action<Guid> OnChange = delegate { };

        /// <summary>
        /// Raises no event, so an empty instance, as a deserializer would create, does not touch
        /// the manager singleton.
        /// </summary>
        public PointTeleport ()
        {
        }

        public PointTeleport(Guid pointID, string name, Vector3 position, Quaternion rotation)
        {
            PointID = pointID;
            Name = name;
            Position = position;
            Rotation = rotation;
            Singleton<TeleportToolManager>.Instance.ChangeTeleportPoint.Invoke(PointID);
        }

        public void TeleportPointChange(Guid pointID, Vector3 position, Quaternion rotation)
        {
            // A mismatching ID is only logged: the new values are still applied and the event
            // carries this point's own ID.
            if(!PointID.Equals(pointID))
            {
                CCLogger.LogError("point ID is not correct.");
            }
            Position = position;
            Rotation = rotation;
            Singleton<TeleportToolManager>.Instance.ChangeTeleportPoint.Invoke(PointID);
        }

        public void TeleportPointChange(Guid pointID,string name)
        {
            if (!PointID.Equals(pointID))
            {
                CCLogger.LogError("point ID is not correct.");
            }
            Name = name;
            Singleton<TeleportToolManager>.Instance.ChangeTeleportPoint.Invoke(PointID);
        }
    }
}
