/*
 * A text-only hand menu entry whose label depends on MenuType. A Teleport entry starts with the
 * localized teleport text and then shows each new teleport point's name. An ErgoCalibration entry
 * starts with the calibration text, then each frame shows the height label followed by the current
 * eye height. A localization change restores the default text.
 */
using MellaRix.Tools.Teleport;
using UnityEngine;
using MellaRix.Localization;
using UnityEngine.XR.Interaction.Toolkit;

namespace MellaRix.UI.HandMenu
{
	public class TextHandMenu : HandMenuButtonBase
	{
		private       string    _name               = "";
		private XRRig _xrRig;
		private bool              _startErgoCalibration;

		protected override void InitializeLocal()
		{
			base.InitializeLocal();

			Singleton<LocalizationManager>.Instance.OnLocalizationChanged += LocalizationChanged;
			
			_startErgoCalibration = false;

			_buttonType = ButtonType.Text;
			switch (MenuType)
			{
				case HandMenuTypes.Teleport:
					ChangeTextDefault(Singleton<HandMenuManager>.Instance.HandMenuLocalization.GetTeleportText());
					Singleton<TeleportToolManager>.Instance.OnNewLocations += ChangeTeleportPoint;
					break;
				case HandMenuTypes.ErgoCalibration:
					ChangeTextDefault(Singleton<HandMenuManager>.Instance.HandMenuLocalization.GetErgoCalibrationText());
					_xrRig = Singleton<MainCamera<VRCamera>>.Instance.GetComponentInParent<XRRig>();
					_startErgoCalibration = true;
					break;
			}
		}

		private void Update()
		{
			// This text is rebuilt every frame while the object is active in the hierarchy, so the
			// eye height shown stays current.
			if (_startErgoCalibration && gameObject.activeInHierarchy)
			{
				ChangeTextDefault(Singleton<HandMenuManager>.Instance.HandMenuLocalization.GetErgoCalibrationHeightText()+ "  " + Singleton<ErgoCalibrationTool>.Instance.GetEyeHeight());
			}
		}

		private void ChangeTextDefault(string element)
		{
			_name = element;
			ChangeText(_name);
		}

		/// <summary>
		/// A null point keeps the previous name but still raises ChangeText again with it.
		/// </summary>
		private void ChangeTeleportPoint(PointTeleport teleportPoint)
		{
			if (teleportPoint != null)
			{
				_name = teleportPoint.Name;
			}

			ChangeText(_name);
		}

		private void LocalizationChanged()
		{
			// For Teleport, the default text is restored only when no teleport points exist, so a
			// point name already shown survives a language switch.
			if (MenuType == HandMenuTypes.Teleport && Singleton<TeleportToolManager>.Instance.TeleportPoints.Count <= 0)
			{
				ChangeTextDefault(Singleton<HandMenuManager>.Instance.HandMenuLocalization.GetTeleportText());
			}
			else if (MenuType == HandMenuTypes.ErgoCalibration)
			{
				ChangeTextDefault(Singleton<HandMenuManager>.Instance.HandMenuLocalization.GetErgoCalibrationText());
			}
		}
	}
}
