/*
 * Undoable command that merges the components whose IDs are in Targets into one new group
 * component. Execute takes them out of isolation, snapshots their data into Components and builds
 * the group under their shared parent. It then deletes the originals, recalculates the factory and
 * selects the group. Undo clears that selection, deletes the group permanently and restores the
 * snapshots. Only Targets is serialized, while _groupContainer and Components exist only after
 * Execute has run in this instance.
 */
using CAD2VR;
using CAD2VR.DataModel;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Selection;
using MellaRix.Tools.Isolated;
using MellaRix.UI;
using System.Collections.Generic;

namespace MellaRix.Tools
{
    [ProtoBuf.ProtoContract]
    public class GroupComponentsCommand : Command
	{
		/// <summary>
		/// Set by CreateGroupComponent during Execute. GroupComponent and Undo read its Target, so
		/// both need Execute to have run.
		/// </summary>
		private ComponentContainer _groupContainer;

		[ProtoBuf.ProtoMember(1, OverwriteList = true)] public List<int> Targets { get; set; }

		public List<ComponentContainer> Components { get; set; }

		public ComponentScript GroupComponent => _groupContainer.Target;

		public GroupComponentsCommand()
		{

		}
		public GroupComponentsCommand(List<int> targets)
		{
			if (targets.Count <= 0)
			{
				Targets = targets;
				return;
			}

			Targets = targets;
			Components = new List<ComponentContainer>();
		}

		public override bool Execute()
		{
			// This catches an empty target list, including the one kept by the constructor's early
			// return.
			if (Targets.Count == 0)
			{
				return false;
			}

			IsolatedManager.Instance.RemoveIsolated(Targets);
			Components = ComponentUtility.Instance.ComponentData(Targets);

			// The group is built before the originals are deleted, because building it needs their
			// containers to find the shared parent.
			CreateGroupComponent();
			DeleteComponents();			
			DataManager.Instance.RecalculateFactory();
            SelectionGroupComponent();

            if (UserPermissions.IsDesktopObjectMovement)
            {
                FinishedAssemblyTree();
            }

            return true;
		}

		private void FinishedAssemblyTree()
		{
			ComponentScript component = _groupContainer.Target;

			if (_groupContainer.Component is CAD2VR.DataModel.Data.AssemblyTree.InternalAssemblyTree)
			{
				ComponentScript assemblyTreeScript = UnityObjectManager.Instance.GetComponentByID(((CAD2VR.DataModel.Data.AssemblyTree.InternalAssemblyTree)_groupContainer.Component).Root.AssemblyID);
			}
		}

		/// <summary>
		/// Admins get the group selected. If the container holds an internal assembly tree, its
		/// root is selected instead. Selection is tried first in the desktop assembly tree and,
		/// when that returns false, directly in SelectionManager. Other users only get the
		/// selection resynchronized.
		/// </summary>
		private void SelectionGroupComponent()
        {
            if(UserPermissions.IsAdmin)
            {
				ComponentScript component = _groupContainer.Target;

				if (_groupContainer.Component is CAD2VR.DataModel.Data.AssemblyTree.InternalAssemblyTree)
				{
					component = UnityObjectManager.Instance.GetComponentByID(((CAD2VR.DataModel.Data.AssemblyTree.InternalAssemblyTree)_groupContainer.Component).Root.AssemblyID);
				}

				if (!AssemblyTreeDesktop.Instance.Select(component, false))
				{
					SelectionManager.Instance.SelectObject(component);
				}
			}
            else
            {
                SelectionManager.Instance.Synchronize();
            }
        }

		public override bool Undo()
		{
			AssemblyTreeDesktop.Instance.Deselect(_groupContainer.Target);

			if (SelectionManager.Instance.IsSelected(_groupContainer.Target))
			{
				SelectionManager.Instance.DeselectObject(_groupContainer.Target);
			}

			// The group is removed permanently rather than soft-deleted, and only then are the
			// original components brought back from Components.
			ComponentUtility.Instance.DeleteComponentPermanently(_groupContainer);
			ComponentUtility.Instance.RestoreDeletedComponents(Components);

			DataManager.Instance.RecalculateFactory();

			return true;
		}

		private void DeleteComponents()
		{
			ComponentUtility.Instance.DeleteComponents(Components);
		}

		private void CreateGroupComponent()
		{
			ComponentScript parent = ComponentUtility.Instance.FindSharedParent(Components);
			ComponentScript component = ComponentUtility.Instance.GroupComponents(parent, Components);

			_groupContainer = ComponentUtility.Instance.GroupComponentContainer(component);
        }

		public override string ToString()
		{
			return base.ToString() + "Setting  " + Targets.Count + " object(s) to Group";
		}
	}
}
