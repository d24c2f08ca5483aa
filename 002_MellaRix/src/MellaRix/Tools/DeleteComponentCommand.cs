/*
 * Undoable command that deletes the components whose IDs are in Targets. Execute takes them out of
 * isolation, collects their data into Components, deletes them and recalculates the factory. Undo
 * restores those same containers. Only Targets is serialized, so Components exists only after
 * Execute has run in this instance.
 */
using CAD2VR;
using CAD2VR.DataModel;
using MellaRix.Tools.Isolated;
using MellaRix.UI;
using System.Collections.Generic;

namespace MellaRix.Tools
{
	[ProtoBuf.ProtoContract]
	public class DeleteComponentCommand : Command
	{
		[ProtoBuf.ProtoMember(1, OverwriteList = true)] public List<int> Targets { get; set; }

		public List<ComponentContainer> Components { get; set; }

		public DeleteComponentCommand()
		{

		}

		public DeleteComponentCommand(List<int> targets)
		{
			if (targets.Count <= 0)
			{
				return;
			}

			Targets = targets;
			Components = new List<ComponentContainer>();
		}

		public override bool Execute()
		{
			IsolatedManager.Instance.RemoveIsolated(Targets);
			// Components is filled here, so Undo depends on Execute having run first on the same
			// object.
			Components = ComponentUtility.Instance.ComponentData(Targets);
			ComponentUtility.Instance.DeleteComponents(Components);
			DataManager.Instance.RecalculateFactory();

			return true;
		}

		public override bool Undo()
		{
			ComponentUtility.Instance.RestoreDeletedComponents(Components);
			DataManager.Instance.RecalculateFactory();

			return true;
		}

		public override string ToString()
		{
			return base.ToString() + "Setting  " + Targets.Count + " object(s) to Delete";
		}
	}
}
