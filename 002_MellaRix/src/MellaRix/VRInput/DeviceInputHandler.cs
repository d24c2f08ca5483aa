/*
 * Maps each VRInputType to an IInputProcessor and answers bool and vector queries through the
 * mapped processor. When a type has no entry, a single fallback processor answers instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.VRInput {
	public class DeviceInputHandler {
		private Dictionary<VRInputType, IInputProcessor> _processors = new Dictionary<VRInputType, IInputProcessor>();
        
		private IInputProcessor _fallbackProcessor;

		public DeviceInputHandler(Dictionary<VRInputType, IInputProcessor> inputProcessors, IInputProcessor fallbackProcessor) {
			// Keeps the caller's dictionary itself rather than a copy, so later SetInputProcessor
			// calls change that same dictionary.
			_processors = inputProcessors;
			_fallbackProcessor = fallbackProcessor;
		}

		public void SetInputProcessor(VRInputType inputType, IInputProcessor inputProcessor) {
			// Indexer assignment adds a missing type or replaces an existing one.
			_processors[inputType] = inputProcessor;
		}

		public bool GetBool(VRInputType inputType) {
			if (!IsProcessorInitialized(inputType)) {
				return _fallbackProcessor.GetBool();
			}

			return GetProcessor_Internal(inputType).GetBool();
		}

		public Vector3 GetVector(VRInputType inputType) {
			if (!IsProcessorInitialized(inputType)) {
				return _fallbackProcessor.GetVector();
			}

			return GetProcessor_Internal(inputType).GetVector();
		}

		private bool IsProcessorInitialized(VRInputType inputType) {
			return _processors.ContainsKey(inputType);
		}

		private IInputProcessor GetProcessor_Internal(VRInputType inputType) {
			return _processors[inputType];
		}
		
	}
}
