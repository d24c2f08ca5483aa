/*
 * Turns hand grabs of components into a stream of MTM arm-motion records. After BeginTracking, a
 * coroutine checks each grab hand that is in contact, roughly every 0.2 s. It classifies the hand
 * by how many controllers grasp it (none, left, right or both) and passes that to OnTypeChanged,
 * which is empty here, so derived classes decide how to react through ItemCheck and the protected
 * motion methods. ItemCheck resets hold and direction state whenever the grasping side changes.
 * Otherwise it reports HoldObject once the object has moved more than 0.1 m from where the grasp
 * began, and MoveObjectToOtherPosition when its travel direction turns by at least AngleThreshold
 * degrees. Each motion stamps times and the component's pose on the MTMContactData before
 * reporting it through OnTracking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    public class MTMTrackingData : MTMTrackingBase
    {
        /// <summary>
        /// Alternates while the object stays moved away: ItemHoldCheck sets it true when it does
        /// not report, and Holding sets it false. As a result, HoldObject fires on every other
        /// check.
        /// </summary>
        public bool IsHolding;
        public MTMGrabHand LeftGrabHand;
        public MTMGrabHand RightGrabHand;
        /// <summary>
        /// Object position captured at the last HoldObject report.
        /// </summary>
        protected Vector3 _holdPosition;
        Coroutine _tracking;
        /// <summary>
        /// Side seen on the previous check; a different side counts as a new grasp in
        /// CheckGraspedHand.
        /// </summary>
        SideType HoldHandType;
        /// <summary>
        /// Minimum turn, in degrees, between successive movement directions that
        /// TrackDirectionChange reports.
        /// </summary>
        public float AngleThreshold = 30f;
        private Vector3 lastLeftPosition;
        private Vector3 lastRightPosition;
        /// <summary>
        /// A zero direction means "not yet initialised"; the next movement of at least 1 cm only
        /// sets it and does not report.
        /// </summary>
        private Vector3 lastLeftDirection;
        private Vector3 lastRightDirection;
        /// <summary>
        /// Hand positions at the moment the current grasp side was taken; GetDistance measures from
        /// here.
        /// </summary>
        private Vector3 _startLeftHoldPosition = Vector3.zero;
        private Vector3 _startRightHoldPosition = Vector3.zero;
        protected void ObtainObject(MTMContactData data, CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            data.TimeStart = Time.realtimeSinceStartup;
            // The 0.01 s end offset gives the obtain record a non-empty interval without going
            // through AddTime.
            data.TimeEnd = Time.realtimeSinceStartup + 0.01f;
            AddTransformation(data, component);
            OnTracking(ArmMotionsType.ObtainObject, data);
        }

        protected void PointOfUseObject(MTMContactData data, CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            AddTime(data);
            AddTransformation(data, component);
            OnTracking(ArmMotionsType.MoveObjectToPointOfUse, data);
        }

        protected void UseObject(MTMContactData data, CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            AddTime(data);
            AddTransformation(data, component);
            OnTracking(ArmMotionsType.UseObject, data);
        }
        protected void OtherHand(MTMContactData data, CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            AddTime(data);
            AddTransformation(data, component);
            OnTracking(ArmMotionsType.MoveObjectToOtherHand, data);
        }
        protected void PointPositionObject(MTMContactData data, CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            AddTime(data);
            AddTransformation(data, component);
            OnTracking(ArmMotionsType.MoveObjectToOtherPosition, data);
        }

        /// <summary>
        /// The first check after a side change only records start positions and resets state; hold
        /// and direction checks begin on the following call.
        /// </summary>
        protected void ItemCheck(SideType handType)
        {
            if (CheckGraspedHand(handType))
            {
                IsHolding = false;
                ClearPointPosition();
            }
            else
            {
                ItemHoldCheck(handType);
                ItemPointPositionCheck(handType);
            }
        }

        private void ClearPointPosition()
        {
            lastLeftDirection = Vector3.zero;
            lastRightDirection = Vector3.zero;
        }

        /// <summary>
        /// Hand types other than Left, Right or Both reset the direction state. The grab hands used
        /// must have a Component.
        /// </summary>
        private void ItemPointPositionCheck(SideType handType)
        {
            if (handType == SideType.Left)
            {
                if (TrackDirectionChange(ref lastLeftPosition, ref lastLeftDirection, LeftGrabHand.Component.transform.position) != Vector3.zero)
                {
                    PointPositionObject(LeftGrabHand.ContactData, LeftGrabHand.Component);
                }
            }
            else if (handType == SideType.Right)
            {
                if (TrackDirectionChange(ref lastRightPosition, ref lastRightDirection, RightGrabHand.Component.transform.position) != Vector3.zero)
                {
                    PointPositionObject(RightGrabHand.ContactData, RightGrabHand.Component);
                }
            }
            else if (handType == SideType.Both)
            {
                if (TrackDirectionChange(ref lastLeftPosition, ref lastLeftDirection, LeftGrabHand.Component.transform.position) != Vector3.zero)
                {
                    PointPositionObject(LeftGrabHand.ContactData, LeftGrabHand.Component);
                }
                if (TrackDirectionChange(ref lastRightPosition, ref lastRightDirection, RightGrabHand.Component.transform.position) != Vector3.zero)
                {
                    PointPositionObject(RightGrabHand.ContactData, RightGrabHand.Component);
                }
            }
            else
            {
                ClearPointPosition();
            }
        }

        /// <summary>
        /// Example: lastPosition (0,0,0) with lastDirection (1,0,0), and current (0, 0.02, 0.02).
        /// The movement is 2.8 cm, over 1 cm, and the new direction is about 90 degrees from the
        /// last, which is at least 30, so the current position is returned. A zero result means "no
        /// change".
        /// </summary>
        Vector3 TrackDirectionChange(ref Vector3 lastPosition, ref Vector3 lastDirection, Vector3 currentPosition)
        {
            Vector3 movementVector = currentPosition - lastPosition;
            float minMovementThreshold = 0.01f;
            // lastPosition is not updated here, so steps under 1 cm accumulate until together they
            // exceed the threshold.
            if (movementVector.magnitude < minMovementThreshold)
            {
                // Слишком маленькое перемещение, игнорируем
                return Vector3.zero;
            }

            Vector3 currentDirection = movementVector.normalized;

            if (lastDirection == Vector3.zero)
            {
                // Инициализация первого направления
                lastDirection = currentDirection;
                lastPosition = currentPosition;
                return Vector3.zero;
            }

            if (Vector3.Angle(lastDirection, currentDirection) >= AngleThreshold)
            {
                // Изменение направления обнаружено
                lastDirection = currentDirection;
                lastPosition = currentPosition;
                return currentPosition;
            }

            lastPosition = currentPosition;
            return Vector3.zero;
        }

        /// <summary>
        /// Returns true only when the side differs from the previous call, and records start
        /// positions for the hands that side involves.
        /// </summary>
        private bool CheckGraspedHand(SideType handType)
        {
            if (HoldHandType != handType)
            {
                HoldHandType = handType;
                switch (handType)
                {
                    case SideType.Left:
                        _startLeftHoldPosition = LeftGrabHand.Component.transform.position;
                        break;
                    case SideType.Right:
                        _startRightHoldPosition = RightGrabHand.Component.transform.position;
                        break;
                    case SideType.Both:
                        _startLeftHoldPosition = LeftGrabHand.Component.transform.position;
                        _startRightHoldPosition = RightGrabHand.Component.transform.position;
                        break;
                }
                return true;
            }

            return false;
        }



        /// <summary>
        /// A missing hand or an unknown side yields distance 0, which never reports a hold.
        /// </summary>
        private void ItemHoldCheck(SideType handType)
        {
            float distance = GetDistance(handType);
            if (distance > 0.1f && IsHolding)
            {
                if (handType == SideType.Left)
                {
                    Holding(LeftGrabHand.ContactData, LeftGrabHand.Component);
                }
                else if (handType == SideType.Right)
                {
                    Holding(RightGrabHand.ContactData, RightGrabHand.Component);
                }
                else if (handType == SideType.Both)
                {
                    Holding(LeftGrabHand.ContactData, LeftGrabHand.Component);
                    Holding(RightGrabHand.ContactData, RightGrabHand.Component);
                }
                else
                {
                    ClearHold();
                }
            }
            else
            {
                IsHolding = true;
            }
        }

        void ClearHold()
        {
            IsHolding = false;
            _startLeftHoldPosition = Vector3.zero;
            _startRightHoldPosition = Vector3.zero;
        }

        /// <summary>
        /// For Both, the smaller of the two distances is returned, so both hands must move more
        /// than 0.1 m before a hold is reported.
        /// </summary>
        float GetDistance(SideType handType)
        {
            if (handType == SideType.Left)
            {
                if (LeftGrabHand == null) return 0f;
                return Vector3.Distance(_startLeftHoldPosition, LeftGrabHand.Component.transform.position);
            }
            else if (handType == SideType.Right)
            {
                if (RightGrabHand == null) return 0;
                return Vector3.Distance(_startRightHoldPosition, RightGrabHand.Component.transform.position);
            }
            else if (handType == SideType.Both)
            {
                if (LeftGrabHand == null) return 0;
                if (RightGrabHand == null) return 0;
                float distanceLeft = Vector3.Distance(_startLeftHoldPosition, LeftGrabHand.Component.transform.position);
                float distanceRight = Vector3.Distance(_startRightHoldPosition, RightGrabHand.Component.transform.position);
                return distanceLeft < distanceRight ? distanceLeft : distanceRight;
            }
            else
            {
                return 0;
            }
        }

        protected void Holding(MTMContactData data, CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            IsHolding = false;
            _holdPosition = component.transform.position;
            // GetEndTime may also move data.TimeStart to now.
            data.TimeEnd = GetEndTime(data);
            OnTracking(ArmMotionsType.HoldObject, data);
        }

        protected void ReleaseObject(MTMContactData data, CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            AddTime(data);
            AddTransformation(data, component);
            ReleaseComponent(ArmMotionsType.PutObjectDown, data);
        }

        /// <summary>
        /// If the component is back in its original position, it reports MoveObjectToPointOfUse
        /// followed by UseObject with UsageTypeId 12. If it is touching something, it reports the
        /// same pair with 17. Otherwise it reports the given type. The same data instance is passed
        /// to each OnTracking call, with fresh times in between.
        /// </summary>
        void ReleaseComponent(ArmMotionsType type, MTMContactData data)
        {
            var component = data.component;
            if (component.IsInOriginalPosition())
            {
                OnTracking(ArmMotionsType.MoveObjectToPointOfUse, data);

                AddTime(data);
                AddTransformation(data, component);
                data.UsageTypeId = 12;
                OnTracking(ArmMotionsType.UseObject, data);
            }
            else if (IBCollision(component))
            {
                OnTracking(ArmMotionsType.MoveObjectToPointOfUse, data);

                AddTime(data);
                AddTransformation(data, component);
                data.UsageTypeId = 17;
                OnTracking(ArmMotionsType.UseObject, data);
            }
            else
            {
                OnTracking(type, data);
            }

        }

        /// <summary>
        /// False when the component has no BehaviourComponentAssistant or no collision behaviour.
        /// </summary>
        private bool IBCollision(CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            var assistant = component.GetComponent<MellaRix.Tools.BehaviourComponentAssistant>();
            if (assistant == null) return false;
            var ibC = assistant.InteractionBehaviourCollision;
            if (ibC != null && ibC.IsContacting)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The start is computed first, because GetEndTime reads the updated TimeStart. Example:
        /// (5, 6) at now 10 becomes (10, 10.1).
        /// </summary>
        void AddTime(MTMContactData data)
        {
            data.TimeStart = GetStartTime(data);
            data.TimeEnd = GetEndTime(data);
        }

        /// <summary>
        /// If the previous interval was closed (start &lt; end), start moves to now. The end is
        /// now, or start plus 0.1 s when start is not before now, so the end stays after the start.
        /// Example: start 12, end 12, now 10 gives end 12.1.
        /// </summary>
        protected float GetEndTime(MTMContactData data)
        {
            if (data == null)
            {
                return Time.realtimeSinceStartup + 0.1f;
            }
            float value = Time.realtimeSinceStartup;
            if (data.TimeStart < data.TimeEnd)
            {
                data.TimeStart = value;
            }

            if (data.TimeStart >= value)
            {
                value = data.TimeStart + 0.1f;
            }
            return value;
        }

        /// <summary>
        /// The result is at least now, more than the old start, and no earlier than the old end.
        /// Example: start 10, end 10.1, now 10.05 gives 10.1.
        /// </summary>
        protected float GetStartTime(MTMContactData data)
        {
            if (data == null)
            {
                return Time.realtimeSinceStartup + 0.1f;
            }

            float value = Time.realtimeSinceStartup;

            if (value <= data.TimeStart)
            {
                value = data.TimeStart + 0.1f;
            }

            if (data.TimeEnd > value)
            {
                value = data.TimeEnd;
            }

            return value;
        }


        protected override void EndTracking()
        {
            base.EndTracking();
            // Stops every coroutine on this behaviour, including the one started in BeginTracking.
            StopAllCoroutines();
        }
        protected override void BeginTracking()
        {
            base.BeginTracking();
            // Each call starts another loop, so BeginTracking needs a matching EndTracking before
            // it is called again.
            _tracking = StartCoroutine(Tracking());
        }

        IEnumerator Tracking()
        {
            while (true)
            {
                // Waits one frame before the first check; after that, each round waits 0.2 s of
                // real time. The left hand is handled before the right.
                yield return null;

                if (LeftGrabHand != null)
                    if (LeftGrabHand.IsContact)
                        Controller(LeftGrabHand);

                if (RightGrabHand != null)
                    if (RightGrabHand.IsContact)
                        Controller(RightGrabHand);
                yield return new WaitForSecondsRealtime(0.2f);
            }
        }

        /// <summary>
        /// Zero grasping controllers maps to None, one maps to its side, and two or more map to
        /// Both.
        /// </summary>
        protected void Controller(MTMGrabHand grabHand)
        {
            var interactionBehaviour = grabHand.IBehaviour;
            if (interactionBehaviour.graspingControllers.Count == 0)
            {
                OnTypeChanged(grabHand, SideType.None);
            }
            else if (interactionBehaviour.graspingControllers.Count == 1)
            {
                var side = GetHandedness(interactionBehaviour);
                OnTypeChanged(grabHand, side == Side.left ? SideType.Left : SideType.Right);
            }
            else
            {
                OnTypeChanged(grabHand, SideType.Both);
            }
        }

        protected virtual void OnTypeChanged(MTMGrabHand grabHand, SideType handType)
        {

        }

        /// <summary>
        /// Defaults to left and only looks at the controller when exactly one is grasping.
        /// </summary>
        Side GetHandedness(Leap.Unity.Interaction.InteractionBehaviour ib)
        {
            Side side = Side.left;

            if (ib.graspingControllers.Count == 1)
            {
                foreach (var controller in ib.graspingControllers)
                {

                    side = controller.isRight ? Side.rigth : Side.left;
                }

            }
            return side;
        }

        void AddTransformation(MTMContactData data, CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            // Only the start pose is written; the end fields stay untouched.
            data.StartPosition = component.transform.position;
            data.StartRotation = component.transform.rotation.eulerAngles;
        }

        protected override void LocalTracking()
        {
            base.LocalTracking();
            // Clears the hold state and start positions after the base handling.
            ClearHold();
        }

        public MTMContactData AddNewData(CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            // The component's AssemblyID is passed as the second constructor argument. The record
            // is announced through OnContactData before being returned.
            MTMContactData data = new MTMContactData(component, component.AssemblyID);
            OnContactData(data);
            return data;
        }

        protected override void CleanTrackingData()
        {
            base.CleanTrackingData();
        }

    }
}
