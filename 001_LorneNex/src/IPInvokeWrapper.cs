/*
 * The base contract that every IDtk interface here extends: an IntPtr Pointer, CheckClass and
 * disposal.
 */
using System;

namespace LorneNex
{
	public interface IPInvokeWrapper : System.IDisposable {
		IntPtr Pointer { get; }
		void CheckClass();
	}
}
