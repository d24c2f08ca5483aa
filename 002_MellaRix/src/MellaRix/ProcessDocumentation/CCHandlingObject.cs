/*
 * Base MonoBehaviour for a scene object whose handling is reported as events. It holds a
 * HandlingObject data record, exposes the record's fields as properties, and leaves the five event
 * delegates for subclasses to define. The float size and weight properties convert to and from the
 * record's nullable decimals. At Start the record takes the GameObject's instance ID and name, so
 * a subclass that overrides Start needs to call base.Start before it raises events.
 */
using UnityEngine;
using System;

namespace MellaRix.ProcessDocumentation
{
    public abstract class CCHandlingObject : MonoBehaviour, IHandlingObject
    {
        #region Actions
        /// <summary>
        /// Each delegate receives the shared HandlingObject record and the hand side. The float and
        /// int arguments are filled in by the subclass that raises the event.
        /// </summary>
        public abstract Action<HandlingObject, SideType, float, float> Reached { get; set; }
        public abstract Action<HandlingObject, SideType> Grabbed { get; set; }
        public abstract Action<HandlingObject, SideType, float, float> Moved { get; set; }
        public abstract Action<HandlingObject, SideType, float> Released { get; set; }
        public abstract Action<HandlingObject, SideType, float, int> Positioned { get; set; }
        #endregion

        #region Properties
        public int Id { get { return _internalHandlingObject.Id; } set { _internalHandlingObject.Id = value; } }
        public HandlingObjectType? Type { get { return _internalHandlingObject.Type; } set { _internalHandlingObject.Type = value; } }
        private HandlingObjectPropertyType[] Properties { get { return _internalHandlingObject.Properties; } set { _internalHandlingObject.Properties = value; } }
        public TaskGraspingMovementType? CommonGrasp { get { return _internalHandlingObject.CommonGrasp; } set { _internalHandlingObject.CommonGrasp = value; } }
        public TaskHandlingType? Handling { get { return _internalHandlingObject.Handling; } set { _internalHandlingObject.Handling = value; } }
        /// <summary>
        /// A weight that is unset and a weight of zero both read as 0. Setting 1.5f stores a
        /// non-null 1.5 decimal.
        /// </summary>
        public float Weight { 
            get 
            { 
                if (_internalHandlingObject.Weight == null)
                    return 0.0f;
                else
                    return (float)_internalHandlingObject.Weight;
            } 
            set 
            { 
                _internalHandlingObject.Weight = (decimal?)value; 
            } 
        }
        /// <summary>
        /// Height, Width and Depth follow the same rule as Weight: null reads as 0.0f, and any set
        /// stores a non-null decimal.
        /// </summary>
        public float Height
        {
            get
            {
                if (_internalHandlingObject.Height == null)
                    return 0.0f;
                else
                    return (float)_internalHandlingObject.Height;
            }
            set
            {
                _internalHandlingObject.Height = (decimal?)value;
            }
        }
        public float Width
        {
            get
            {
                if (_internalHandlingObject.Width == null)
                    return 0.0f;
                else
                    return (float)_internalHandlingObject.Width;
            }
            set
            {
                _internalHandlingObject.Width = (decimal?)value;
            }
        }
        public float Depth
        {
            get
            {
                if (_internalHandlingObject.Depth == null)
                    return 0.0f;
                else
                    return (float)_internalHandlingObject.Depth;
            }
            set
            {
                _internalHandlingObject.Depth = (decimal?)value;
            }
        }
        #endregion

        /// <summary>
        /// Every event passes this record. It is created with the component, so the properties can
        /// be read and written before Start runs.
        /// </summary>
        protected HandlingObject _internalHandlingObject = new HandlingObject();

        protected virtual void Start()
        {
            InitDimensions();
            InitID();
            InitName();
        }

        #region Handling Object Properties

        private void InitDimensions()
        {
        }

        private void InitID()
        {
            // GetInstanceID differs for each live object, so two instances of the same prefab
            // still get distinct Ids.
            _internalHandlingObject.Id = GetInstanceID();
        }

        private void InitName()
        {
            _internalHandlingObject.Name = name;
        }
        #endregion
    }
}
