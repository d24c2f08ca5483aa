/*
 * Opens and closes the desktop assembly tree and decides whether its movement object is shown.
 * Awake wires the open and close buttons to Active and Deactive, records the direct children, and
 * subscribes to import, network, permission and XR-mode events. Start subscribes to tool events
 * that suppress the tree, then closes it. The _isUsed flag tracks whether the tree is open, and
 * every close goes through Deactive. Visibility of the movement object follows IsAssemblyActive
 * and is re-checked after imports, disconnects, admin changes and child toggling.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Import;
using MellaRix.Networking;
using MellaRix.Tools;
using MellaRix.Tools.DesktopMovement;
using MellaRix.Tools.Graspable;
using MellaRix.Tools.Scaling;
using MellaRix.Tools.SelectionTool;
using MellaRix.Tools.Teleport;
using MellaRix.XRMode;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI.AssemblyTree
{
	public class AssemblyTreeActivation : Singleton<AssemblyTreeActivation>
	{
		public       DesktopATreeMovement ATreeMovement;
		private      List<Transform>      _childObjects;
		[SerializeField] private  bool                 _isUsed;
		private      bool                 _isTeleportEdit;

		public bool IsUsed
		{
			get => _isUsed;
			set => _isUsed = value;
		}

		private void Awake()
		{
			base.Awake();

			ATreeMovement = GetComponentInChildren<DesktopATreeMovement>();
			ATreeMovement.Initialize(this);

			// After an import the tree is rebuilt first, and only then is the panel visibility
			// re-checked.
			Singleton<ModelImportBase>.Instance.OnImportSucceed += scene =>
			                                               {
				                                               ImportSucceed(scene);
				                                               AdminChanged();
			                                               };

			NetworkManager.Instance.OnJoinSuccessful += JoinSuccessful;
			NetworkManager.Instance.OnDisconnect     += x =>
			                                            {
				                                            Disconnect(x);
				                                            AdminChanged();
			                                            };

			ATreeMovement.OpeningButton.onClick.AddListener(Active);
			ATreeMovement.ClosingButton.onClick.AddListener(Deactive);

			// Children are captured once here, so objects added under this transform later are
			// never toggled by SetEnableAssemblyTree.
			_childObjects = new List<Transform>();
			foreach (Transform child in transform)
			{
				_childObjects.Add(child);
			}
			
			WorkPermissionManager.Instance.ResetPermission += ResetAssemblyTree;
			XRManager.Instance.OnSwitchToXRMode            += ResetAssemblyTree;
		}

		/// <summary>
		/// Schließt den Assemblybaum.
		/// </summary>
		public void ResetAssemblyTree()
		{
			Deactive();
		}

		/// <summary>
		/// Baum des alten Assemblies im Assemblebaum unsichtbar,
		/// Falls Duplikate im neuen Assemblebaum vorkommen:
		/// Löschen des alten Assemblybaums
		/// Neuen Assemblybaum erstellen
		/// </summary>
		/// <param name="scene"></param>
		private void ImportSucceed(ISceneScript scene)
		{
			// Stops at the first imported assembly whose first component's AssemblyID is already a
			// node in the desktop tree; a single hit clears all existing tree data before the
			// rebuild.
			bool duplicates = false;
			foreach (IAssemblyTreeScript asTree in scene.Assemblies.ToArray())
			{
				Transform firstComp = (asTree as AssemblyTreeScript).transform.GetChild(0);
				if (firstComp == null) continue;
				ComponentScript componentScript = firstComp.GetComponentScript();
				if (Singleton<AssemblyTreeDesktop>.Instance.IsContainsNode(componentScript.AssemblyID))
				{
					duplicates = true;
					break;
				}
			}

			if (duplicates)
			{
				Singleton<AssemblyTreeDesktop>.Instance.CleanAssemblyData();
			}

			// The tree is built in a coroutine, so it may finish several frames after this method
			// returns.
			StartCoroutine(Singleton<AssemblyTreeDesktop>.Instance.CreateAssemblyTree(scene.Assemblies.ToArray()));
		}

		private void Start()
		{
			SelectionToolManager.Instance.OnChangeSelection += ChangeSelection;
			DesktopMovementManager.Instance.ModificationSuppress += AssemblySuppress;
			ScalingManager.Instance.OnScalingEnable += AssemblySuppress;
			TeleportToolManager.Instance.OnEditTeleportPoint += EditTeleportPoint;
			GraspableManager.Instance.OnEnableEditor += EnableEditor;

			// If _isUsed was serialized as true this closes the tree and refreshes the selection;
			// if it was false this returns at once.
			Deactive();
			WorkPermissionManager.Instance.OnAdminChanged += AdminChanged;
			// At start, the panel is shown only on Android or with desktop object movement.
			// AdminChanged later applies the same check.
			ATreeMovement.gameObject.SetActive(IsAssemblyActive());
		}

		/// <summary>
		/// While the graspable editor is on, the tree is closed and cannot be opened; switching the
		/// editor off re-enables the button but does not reopen the tree.
		/// </summary>
		private void EnableEditor(bool enable)
		{
			if (enable)
			{
				Deactive();
			}

			ATreeMovement.OpeningButton.interactable = !enable;
		}

		private bool IsAssemblyActive()
		{
			if (UserPermissions.IsAndroid)
			{
				return true;
			}
			
			if (UserPermissions.IsDesktopObjectMovement)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		///Ruft Methode auf wenn der Admin wechselt.
		///Einnstellungen zur Benutzerpermission in <see cref="UserPermissions"/>
		/// </summary>
		public void AdminChanged()
		{
			ATreeMovement.gameObject.SetActive(IsAssemblyActive());
		}

		private void EditTeleportPoint(bool suppress)
		{
			// Stored so ChangeSelection returns early while a teleport point is being edited.
			_isTeleportEdit = suppress;
			OnSuppress(suppress, true);
		}

		private void AssemblySuppress(bool suppress)
		{
			OnSuppress(suppress, true);
		}

		/// <summary>
		/// Both callers pass stopSelect as true. When suppress is false, only the open button is
		/// re-enabled and the tree stays closed until the user opens it.
		/// </summary>
		private void OnSuppress(bool suppress, bool stopSelect = false)
		{
			if (suppress)
			{
				ATreeMovement.OpeningButton.interactable = false;
				Deactive(stopSelect);
				return;
			}
			{
				ATreeMovement.OpeningButton.interactable = true;
			}
		}

		private void ChangeSelection(SelectionType type)
		{
			if (DesktopMovementManager.Instance.IsActive) return;
			if (_isTeleportEdit) return;
		}

		private void Disconnect(DisconnectCause obj)
		{
			// After a disconnect the children follow the user's WorkPermissions flag, while a
			// successful join always enables them.
			SetEnableAssemblyTree(UserPermissions.WorkPermissions);
		}

		private void JoinSuccessful()
		{
			SetEnableAssemblyTree(true);
		}

		private void SetEnableAssemblyTree(bool enable)
		{
			// Nothing is toggled when no children were captured or on Android, and AdminChanged is
			// then not re-run from here.
			if (_childObjects.Count <= 0) return;

			if (UserPermissions.IsAndroid) return;

			foreach (var childObject in _childObjects)
			{
				childObject.gameObject.SetActive(enable);
			}

			AdminChanged();
		}

		/// <summary>
		/// For calls with no arguments, C# picks this overload over the one with an optional
		/// parameter, so button listeners and events always refresh the selection.
		/// </summary>
		private void Deactive()
		{
			Deactive(true);
		}

		private void Deactive(bool isSelected = true)
		{
			// This guard makes repeated closes harmless, for example when ResetPermission and
			// OnSwitchToXRMode fire one after the other.
			if (_isUsed == false) return;

			_isUsed = false;
			
			ATreeMovement.DeactiveAssemblyTree();
			if (isSelected)
			{
				SelectionToolManager.Instance.UpdateSelection();
			}
		}

		private void Active()
		{
			// While the general tools work panel is the current main menu page, opening is refused
			// and the open button is disabled instead.
			if (MainMenuManager.Instance.IsCurrentPage(ScreenPages.GeneralToolsWorkPanel))
			{
				_isUsed = false;
				ATreeMovement.OpeningButton.interactable = false;
				return;
			}

			_isUsed = true;
			
			ATreeMovement.ActiveAssemblyTree();
			SelectionToolManager.Instance.UpdateSelection();
		}
	}
}
