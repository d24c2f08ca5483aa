/*
 * Fallback processor that returns false and a zero vector for every query.
 */
using UnityEngine;

namespace MellaRix.VRInput {
	internal class NoInputProcessor : IInputProcessor {
		public bool GetBool() {
			return false;
		}

		public Vector3 GetVector() {
			return Vector3.zero;
		}
	}
}
