/*
 * A singleton that passes a suppress type to the base BeginSuspension or EndSuspension. Its
 * OnSuspension override runs the base handling and then raises OnSuppress with the same flag.
 */
using System;

namespace MellaRix.UI.AssemblyTree
{
	public class AssemblyTreeSuppress : Singleton<AssemblyTreeSuppress>
	{
		public Action<bool> OnAssemblyTree = (bool x) => { };
		public Action<bool> OnSuppress     = (bool x) => { };

		protected override void OnSuspension(bool enable)
		{
			base.OnSuspension(enable);
			OnSuppress(enable);
		}

		public void OnSuspensionBy(AssemblyTreeSuppressType type)
		{
			BeginSuspension(type);
		}

		public void OnReleaseBy(AssemblyTreeSuppressType type)
		{
			EndSuspension(type);
		}
	}
}
