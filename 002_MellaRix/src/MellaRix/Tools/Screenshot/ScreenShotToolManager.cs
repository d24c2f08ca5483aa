/*
 * Exposes the active state of a ScreenshotTool found among this object's children. Until the first
 * successful model import, _tool is null, so Active reads false and assignments are ignored. The
 * first import looks up the tool, including inactive children, and hands it this manager. Later
 * imports leave it unchanged.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Import;
using MellaRix.Ergonomics;
using MellaRix.Networking;
using MellaRix.Utilities;
using UnityEngine;

namespace MellaRix.Tools.Screenshot
{
	public class ScreenShotToolManager : Singleton<ScreenShotToolManager>
	{
		private ScreenshotTool _tool;
		public bool Active
		{
			get => _tool != null && _tool.IsActive;
			set
			{
				if (_tool == null)
					return;
				if (value)
				{
					// Activate and Deactivate are called only when the state actually changes.
					if (_tool.IsActive)
						return;
					_tool.Activate();
                }
				else
				{
					if (!_tool.IsActive)
						return;
					_tool.Deactivate();
                }
			}
		}

		private void Start()
		{
			ModelImportBase.Instance.OnImportSucceed += ImportSucceed;
		}

		private void ImportSucceed(ISceneScript scene)
		{
			if (_tool != null)
				return;

			Instantiate();
		}

		private void Instantiate()
		{
			_tool = gameObject.GetComponentInChildren<ScreenshotTool>(true);
			_tool.Instantiate(this);
		}
	}
}
