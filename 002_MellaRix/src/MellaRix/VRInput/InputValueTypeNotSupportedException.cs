/*
 * Exception for requesting a value kind that a processor cannot give. Its Message joins the two
 * names given at construction.
 */
using System;

namespace MellaRix.VRInput {
	public class InputValueTypeNotSupportedException : Exception {
		private string _inputType;
		private string _valueType;

		public override string Message => "Value Type " + _valueType + " not supported for " + _inputType;

		public InputValueTypeNotSupportedException(string inputType, string valueType) {
			_inputType = inputType;
			_valueType = valueType;
		}
	}
}
