using CAD2VR.UnityExport.ObjectScripts;
using System.Collections.Generic;
using UnityEngine;


namespace MellaRix.Moduls.MTM
{
    /// <summary>
    /// Turns pinch-move begin and end events on a single component into MTM arm motions, keeping
    /// one record per AssemblyID in PinchContacts. The first pinch of a component creates its
    /// record, raises OnContactData and reports ObtainObject. A repeat pinch replaces the record
    /// with a fresh one: it reports MoveObjectToOtherHand if the hand changed, otherwise
    /// MoveObjectToOtherPosition or HoldObject depending on the previous record's movement type.
    /// Pinch end stamps the end time and pose and reports PutObjectDown. Events are ignored until
    /// BeginTracking has run and ToolEnable(true) has been called, and selections of more than one
    /// component are rejected.
    /// </summary>
    public class МТМPinchTracking : MTMTrackingBase
    {
        public System.Action<ArmMotionsType, MTMContactData> OnPinchTracking = (ArmMotionsType, time) => { };

        /// <summary>
        /// Raised only when a component is pinched for the first time.
        /// </summary>
        public System.Action<MTMContactData> OnContactData = (time) => { };

        /// <summary>
        /// Keyed by AssemblyID; PutObjectDown leaves the entry in place, so pinching the same
        /// component again counts as a repeat.
        /// </summary>
        public Dictionary<int, MTMContactData> PinchContacts = new Dictionary<int, MTMContactData>();

        private bool _toolEnable;
        private bool _isTracking;

        // Start is called before the first frame update
        void Start()
        {
        }

        void PinchMoveBegin(List<ComponentScript> components, Chirality chirality)
        {
            if (!CheckComponent(out ComponentScript component, components))
                return;

            MTMContactData newData;
            ArmMotionsType type;
            if (PinchContacts.ContainsKey(component.AssemblyID))
            {
                MTMContactData data = PinchContacts[component.AssemblyID];
                newData = new MTMContactData(data.component, data.ComponentCounter);
                newData.MovementType = MovementType.LineMovement;
                newData.TimeStart = Time.realtimeSinceStartup;
                // The tiny offset keeps TimeEnd after TimeStart until PinchMoveEnd sets the real
                // end.
                newData.TimeEnd = Time.realtimeSinceStartup + 0.00001f;
                newData.StartPosition = data.component.transform.position;
                newData.StartRotation = data.component.transform.rotation.eulerAngles;
                newData.ControllerType = chirality == Chirality.Left ? Side.left : Side.rigth;

                type = ArmMotionsType.HoldObject;

                // Records created in this class always carry LineMovement, so for them this yields
                // MoveObjectToOtherPosition unless the hand check below overrides it.
                if (data.MovementType == MovementType.LineMovement)
                {
                    type = ArmMotionsType.MoveObjectToOtherPosition;
                }
                // A change of hand takes priority over the movement-type result.
                if (newData.ControllerType != data.ControllerType)
                {
                    type = ArmMotionsType.MoveObjectToOtherHand;
                }
                PinchContacts[data.component.AssemblyID] = newData;
                OnPinchTracking?.Invoke(type, newData);
                return;
            }

            newData = new MTMContactData(component, _manager.GetComponentCounter());
            // The record is stored and announced before its timing and pose are filled in, so
            // OnContactData listeners see those fields still unset.
            PinchContacts.Add(newData.component.AssemblyID, newData);
            OnContactData?.Invoke(newData);

            newData.MovementType = MovementType.LineMovement;
            newData.TimeStart = Time.realtimeSinceStartup;
            newData.TimeEnd = Time.realtimeSinceStartup + 0.00001f;
            newData.StartPosition = newData.component.transform.position;
            newData.StartRotation = newData.component.transform.rotation.eulerAngles;

            type = ArmMotionsType.ObtainObject;

            OnPinchTracking?.Invoke(type, newData);

        }

        void PinchMoveEnd(List<ComponentScript> components, Chirality chirality)
        {
            if (!CheckComponent(out ComponentScript component, components))
                return;

            if (PinchContacts.ContainsKey(component.AssemblyID))
            {
                // Updates the stored record in place rather than creating a new one.
                MTMContactData data = PinchContacts[component.AssemblyID];
                data.TimeEnd = Time.realtimeSinceStartup;
                data.EndPosition = data.component.transform.position;
                data.EndRotation = data.component.transform.rotation.eulerAngles;

                ArmMotionsType type = ArmMotionsType.PutObjectDown;
                OnPinchTracking(type, data);
                return;
            }
            Debug.LogError("PinchMoveEnd The list does not contain the item");
        }

        void PinchRotateBegin(List<ComponentScript> components)
        {
            Debug.Log("PinchRotateBegin");

        }

        void PinchRotateEnd(List<ComponentScript> components)
        {
            Debug.Log("PinchRotateEnd");
        }

        void OnDeselect(ComponentScript obj)
        {
            Debug.Log("OnDeselect");
        }

        void OnSelect(ComponentScript obj)
        {
            Debug.Log("OnSelect");
        }

        /// <summary>
        /// Rejects when tracking or the tool is off, when the first entry is null, or when more
        /// than one component is selected (which is logged).
        /// </summary>
        private bool CheckComponent(out ComponentScript component, List<ComponentScript> components)
        {
            component = null;
            if (!_isTracking || !_toolEnable)
                return false;

            component = components[0];
            if (component == null)
            {
                return false;
            }
            else if (components.Count > 1)
            {
                Debug.LogError("MTM not suporrt multy selection");
                return false;
            }

            return true;
        }

        protected override void CleanTrackingData()
        {
            base.CleanTrackingData();
        }

        protected override void BeginTracking()
        {
            base.BeginTracking();
            // This flag and _toolEnable both gate every pinch event through CheckComponent.
            _isTracking = true;
        }

        protected override void EndTracking()
        {
            base.EndTracking();
            _isTracking = false;
        }

        void ToolEnable(bool toolEnable)
        {
            _toolEnable = toolEnable;
        }
    }
}
