/*
 * Turns hand interactions into a list of analysis tasks. Each public Create...Task method goes
 * through CreateAnalysisTask, which appends the new task to AnalysisTasks, gives it the next order
 * number and an Id, and sets its base posture from the current head height. The grasp, move and
 * position methods also create a HandlingInformation, store it in HandlingInformations and link it
 * to the task through HandlingInformationIds. The grasp, release and position methods add the
 * handled object to HandlingObjects when that instance is not already there. All three lists stay
 * open to readers so an exporter can collect them after the session.
 */
using System;
using UnityEngine;
using UnityEngine.XR;
using UnityEngine.XR.Interaction.Toolkit;

namespace MellaRix.ProcessDocumentation
{
    /// <summary>
    /// creates instance and keeps track of HandlingObjects, AnalysisTasks and HandlingInformation
    /// </summary>
    public class AnalysisBuilder : IAnalysisBuilder
    {
        /// <summary>
        /// Running counter for Ordernumber. It starts at 0 and goes up by one for each created
        /// task, so the order of tasks follows the order of calls.
        /// </summary>
        private int OrderNumber;

        public System.Collections.Generic.List<HandlingObject> HandlingObjects { get; private set; }
        public System.Collections.Generic.List<AnalysisTask> AnalysisTasks { get; private set; }
        public System.Collections.Generic.List<HandlingInformation> HandlingInformations { get; private set; }

        public AnalysisBuilder()
        {
            OrderNumber = 0;
            HandlingObjects = new System.Collections.Generic.List<HandlingObject>();
            AnalysisTasks = new System.Collections.Generic.List<AnalysisTask>();
            HandlingInformations = new System.Collections.Generic.List<HandlingInformation>();
        }

        public AnalysisTask CreateReachedTask(HandlingObject handlingObj, SideType side, float distance, float time)
        {
            AnalysisTask analysisTask = CreateAnalysisTask(handlingObj);
            analysisTask.ActionType = TaskActionType.HandMove;
            analysisTask.Side = side;
            analysisTask.HandMovement = HandMovementType.Reach;
            analysisTask.Description = side + " hand reached towards " + GetName(handlingObj) + ".";
            // The distance is multiplied by 100, so 0.35 is stored as 35.
            analysisTask.HandDistance = (decimal)distance * 100;
            // The time is stored as given, with no scaling.
            analysisTask.Duration = (decimal)time;

            return analysisTask;
        }

        public AnalysisTask CreateGrabbedTask(HandlingObject handlingObj, SideType side)
        {
            // Neither HandlingObject nor its base class overrides Equals, so this checks for the
            // same instance. A different object with the same Id would still be added.
            if (!HandlingObjects.Contains(handlingObj))
            {
                HandlingObjects.Add(handlingObj);
            }
            
            AnalysisTask analysisTask = CreateAnalysisTask(handlingObj);
            analysisTask.ActionType = TaskActionType.Grasp;
            analysisTask.Side = side;
            analysisTask.Description = GetName(handlingObj) + " grasped with " + side.ToString().ToLower() + " hand.";

            // The position id is the hash of a new Guid, so it is an arbitrary int that may be
            // negative.
            HandlingInformation handlingInformation = CreateHandlingInformation(handlingObj, Guid.NewGuid().GetHashCode());
            HandlingInformations.Add(handlingInformation);
            analysisTask.HandlingInformationIds = new[] { handlingInformation.Id };

            return analysisTask;
        }

        public AnalysisTask CreateMovedTask(HandlingObject handlingObj, SideType side, float distance, float time)
        {
            AnalysisTask analysisTask = CreateAnalysisTask(handlingObj);
            analysisTask.ActionType = TaskActionType.HandMove;
            analysisTask.Side = side;
            analysisTask.HandMovement = HandMovementType.Move;
            analysisTask.Description = side + " hand moved " + GetName(handlingObj) + ".";
            analysisTask.HandDistance = (decimal)distance * 100;
            analysisTask.Duration = (decimal)time;

            HandlingInformation handlingInformation = CreateHandlingInformation(handlingObj, Guid.NewGuid().GetHashCode());
            HandlingInformations.Add(handlingInformation);
            analysisTask.HandlingInformationIds = new[] { handlingInformation.Id };

            return analysisTask;
        }

        public AnalysisTask CreateReleasedTask(HandlingObject handlingObj, SideType side, float distance)
        {
            if (!HandlingObjects.Contains(handlingObj)) {
                HandlingObjects.Add(handlingObj);
            }
            AnalysisTask analysisTask = CreateAnalysisTask(handlingObj);
            analysisTask.ActionType = TaskActionType.Release;
            analysisTask.Side = side;
            analysisTask.Description = side + " hand released " + GetName(handlingObj) + ".";

            return analysisTask;
        }

        /// <summary>
        /// This records the same Release action and description as CreateReleasedTask. It also
        /// attaches a HandlingInformation that carries the position id supplied by the caller.
        /// </summary>
        public AnalysisTask CreatePositionedTask(HandlingObject handlingObj, SideType side, float distance, int HandlingPositionId)
        {
            if (!HandlingObjects.Contains(handlingObj))
            {
                HandlingObjects.Add(handlingObj);
            }

            AnalysisTask analysisTask = CreateAnalysisTask(handlingObj);
            analysisTask.ActionType = TaskActionType.Release;
            analysisTask.Side = side;
            analysisTask.Description = side + " hand released " + GetName(handlingObj) + ".";

            HandlingInformation handlingInformation = CreateHandlingInformation(handlingObj, HandlingPositionId);
            HandlingInformations.Add(handlingInformation);
            analysisTask.HandlingInformationIds = new[] { handlingInformation.Id };

            return analysisTask;
        }

        private HandlingInformation CreateHandlingInformation(HandlingObject handlingObj, int HandlingPositionId)
        {
            HandlingInformation handlingInformation = new HandlingInformation
            {
                HandlingObjectId = handlingObj.Id,
                HandlingPositionId = HandlingPositionId,
            };
            // The Id is the default object hash of the new instance, because HandlingInformation
            // does not override GetHashCode. It does not depend on the field values.
            handlingInformation.Id = handlingInformation.GetHashCode();

            return handlingInformation;
        }

        private AnalysisTask CreateAnalysisTask(HandlingObject handlingObj)
        {
            AnalysisTask analysisTask = new AnalysisTask {};
            // The task goes into the list before its fields are set, and the caller then fills in
            // the rest on the same instance.
            AnalysisTasks.Add(analysisTask);
            analysisTask.Ordernumber = OrderNumber;
            analysisTask.Id = analysisTask.GetHashCode();
            analysisTask.BasePosture = GetCurrentBasePosture();

            // The counter goes up after it is assigned, so the first task gets 0 and the next gets
            // 1.
            OrderNumber++;
            return analysisTask;
        }

        private string GetName(HandlingObject handlingObj)
        {
            // A null or empty name shows up as "[Unknown]" in task descriptions.
            return handlingObj.Name != null && handlingObj.Name != ""
                ? handlingObj.Name 
                : "[Unknown]";
        }
        
        // NOTE: currently placeholder for scientific determination
        protected static TaskBasePostureType GetCurrentBasePosture()
        {
            // The posture is Stand when XR is off or no device is active. Otherwise it comes from
            // the centre-eye height: below 0.4 is Lie, below 1 is Kneel, below 1.3 is Sit, and
            // anything higher stays Stand, so a height of 1.1 gives Sit.
            TaskBasePostureType posture = TaskBasePostureType.Stand;
            if (!XRSettings.enabled || !XRSettings.isDeviceActive) return posture;

            Vector3 head = InputTracking.GetLocalPosition(XRNode.CenterEye);
            if (head.y < 0.4f)
            {
                posture = TaskBasePostureType.Lie;
            }
            else if (head.y < 1f)
            {
                posture = TaskBasePostureType.Kneel;
            }
            else if (head.y < 1.3f)
            {
                posture = TaskBasePostureType.Sit;
            }

            return posture;
        }
    }
}
