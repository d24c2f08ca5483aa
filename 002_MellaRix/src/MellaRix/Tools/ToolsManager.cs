/*
 * Registry of tools by ToolType; adding a type a second time replaces the earlier tool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Tools {
	public class ToolsManager : Singleton<ToolsManager>, ISynchronizable{
		public Dictionary<ToolType, CCTool> Tools = new Dictionary<ToolType, CCTool>();

		public void AddTool(ToolType type, CCTool tool) {
			if (Tools.ContainsKey(type)) {
				Tools[type] = tool;
			} else {
				Tools.Add(type, tool);
			}
		}

		public void RemoveTool(ToolType type) {
			if (Tools.ContainsKey(type)) {
				Tools.Remove(type);
			}
		}

		/// <summary>
		/// Runs only on the master. For the given actor it forwards to each registered tool that
		/// carries an ISynchronizable component and skips the rest.
		/// </summary>
		public void Synchronize(int actorNumber) {
			if (!UserPermissions.IsMaster) {
				return;
			}

			foreach (var tool in Tools) {
				SynchronizeTool(actorNumber, tool.Value);
			}	
		}

		private static void SynchronizeTool(int actorNumber, CCTool tool) {
			var temp = tool.GetComponent<ISynchronizable>();
			if (temp != null) {
				temp.Synchronize(actorNumber);
			}
		}
	}
}
