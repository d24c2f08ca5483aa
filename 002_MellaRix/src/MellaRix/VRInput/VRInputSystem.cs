using System.Collections.Generic;
using UnityEngine.Events;

namespace MellaRix.VRInput {
	public class InputChangeEvent : UnityEvent<InputDeviceType> {}
    /// <summary>
    /// Main static class for getting input from the handled input preset.
    /// </summary>
    public class VRInputSystem : Singleton<VRInputSystem> {

	    public InputDeviceType InputType { get; protected set; }
        

        /// <summary>
        /// The processors that are responsible for handling the inputs.
        /// </summary>
        private static DeviceInputHandler _inputHandler;

        /// <summary>
        /// List of processors needing updates every time frame.
        /// </summary>
        private List<IUpdatableProcessor> _updatables = new List<IUpdatableProcessor>();

        public InputChangeEvent OnInputDeviceChanged = new InputChangeEvent();
		
        #region Unity Lifecycle

        /// <summary>
        /// Base inputs are stored and processors are initialized.
        /// </summary>
        void Awake() {
            // The singleton base Awake has to run before the processors are built, because
            // PinchEnabledProcessor reaches VRInputSystem.Instance in its constructor.
            base.Awake();

            // Adding the same key twice would throw, so each input type appears once here.
            Dictionary<VRInputType, IInputProcessor> dictionary = new Dictionary<VRInputType, IInputProcessor>();
			
            dictionary.Add(VRInputType.LeftPinch, new PinchStateProcessor(Chirality.Left));
            dictionary.Add(VRInputType.RightPinch, new PinchStateProcessor(Chirality.Right));

            dictionary.Add(VRInputType.LeftPinchEnabled, new PinchEnabledProcessor(Chirality.Left));
            dictionary.Add(VRInputType.RightPinchEnabled, new PinchEnabledProcessor(Chirality.Right));
            

            // Static, so every GetBool and GetVector goes through the handler made by the last
            // instance to wake.
            _inputHandler = new DeviceInputHandler(dictionary, new NoInputProcessor());
        }

        /// <summary>
        /// LateUpdate in order to allow for script execution order doesn't matter.
        /// </summary>
        void LateUpdate() {
            // Processors update in the order they registered.
            for (int i = 0; i < _updatables.Count; i++) {
                _updatables[i].Update();
            }
        }

        #endregion
        #region Registration

        public void RegisterUpdatableProcessor(IUpdatableProcessor updatableProcessor) {
            _updatables.Add(updatableProcessor);
        }

        #endregion

        #region Setters

        /// <summary>
        /// Sets a specific processor to handle a requested input type.
        /// </summary>
        public void SetInputProcessor(VRInputType inputType, IInputProcessor inputProcessor) {
            _inputHandler.SetInputProcessor(inputType, inputProcessor);
        }

        public void NotifyInputDeviceChange(InputDeviceType newInputType) {
	        // Set on the singleton, not necessarily on this instance, before listeners are told.
	        VRInputSystem.Instance.InputType = newInputType;
	        OnInputDeviceChanged.Invoke(newInputType);
        }

        #endregion

        #region Getters

        /// <summary>
        /// Gets boolean inputs.
        /// </summary>
        /// <param name="inputType">The input type being requested..</param>
        /// <returns>The boolean value of the input.</returns>
        public static bool GetBool(VRInputType inputType) {
            // Before Awake has run, callers get false instead of an exception.
            if (_inputHandler == null) {
                return false;
            }
            return _inputHandler.GetBool(inputType);

        }

        /// <summary>
        /// Gets vector inputs.
        /// </summary>
        /// <param name="inputType">The input type being requested.</param>
        /// <returns>The vector value of the input</returns>
        public static UnityEngine.Vector3 GetVector(VRInputType inputType) {
            // Before Awake has run, callers get a zero vector.
            if (_inputHandler == null) {
                return UnityEngine.Vector3.zero;
            }
			
            return _inputHandler.GetVector(inputType);
        }

        #endregion
    }
}
