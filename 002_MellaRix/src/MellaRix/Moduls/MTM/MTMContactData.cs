/*
 * Holds one contact or movement record: the controller side, start and end times, start and end
 * poses, tool and movement details, and the component involved. Each constructor fills a different
 * subset of fields, and fields it does not set stay at their defaults. Distance and Rotation hold
 * values given to the constructor. GetDistance and the GetRotation methods instead compute fresh
 * values from the stored poses.
 */
using UnityEngine;
using CAD2VR.UnityExport.ObjectScripts;

namespace MellaRix.Moduls.MTM
{
    public class MTMContactData
    {
        public Side ControllerType;

        public float TimeStart;
        public float TimeEnd;

        public Vector3 StartPosition;
        public Vector3 EndPosition;

        public Vector3 StartRotation;
        public Vector3 EndRotation;

        public int UsageTypeId;

        public ToolType typeTool;

        /// <summary>
        ///     Distance in MTM Unit
        /// </summary>
        public float Distance;

        /// <summary>
        ///     Rotation in degree
        /// </summary>
        public int Rotation;

        public C11Direction Direction;

        /// <summary>
        ///     if normal, Wt = 0 else will be 1 and need clarification
        /// </summary>
        public FloorCondition FloorType;

        public MovementType MovementType;

        public ComponentScript component;

        public int ComponentCounter;

        /// <summary>
        /// direction and floorType default to forwards and normal when omitted.
        /// </summary>
        public MTMContactData(float distance, int rotation, float timeStart, float timeEnd,
            C11Direction direction = C11Direction.forwards, FloorCondition floorType = FloorCondition.normal)
        {
            Distance = distance;
            Rotation = rotation;
            TimeStart = timeStart;
            TimeEnd = timeEnd;
            Direction = direction;
            FloorType = floorType;
        }

        public MTMContactData(ComponentScript componentValue, int componentCounter)
        {
            component = componentValue;
            ComponentCounter = componentCounter;
        }

        public MTMContactData()
        {
        }

        /// <summary>
        /// Example: start (0,0,0) and end (0.3,0.4,0) are 0.5 apart, returned as 50.
        /// </summary>
        public float GetDistance()
        {
            // 1 unity = 1m = 100cm
            // 1 mtm = 1cm = 0.01m
            return Vector3.Distance(StartPosition, EndPosition) * 100;
        }

        /// <summary>
        /// DeltaAngle gives the shortest signed difference, between -180 and 180, so going from 350
        /// to 10 yields 20 rather than -340; the int cast truncates toward zero before the value is
        /// returned as a float.
        /// </summary>
        public float GetRotationX()
        {
            return (int)Mathf.DeltaAngle(StartRotation.x, EndRotation.x);
        }

        public float GetRotationY()
        {
            return (int)Mathf.DeltaAngle(StartRotation.y, EndRotation.y);
        }

        public float GetRotationZ()
        {
            return (int)Mathf.DeltaAngle(StartRotation.z, EndRotation.z);
        }
    }
}
