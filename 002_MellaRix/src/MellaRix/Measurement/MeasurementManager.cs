/*
 * Singleton owner of the measurement tool: Awake has the network layer instantiate the tool prefab
 * by name, and the callback stores it, registers it with ToolsManager and initializes it with this
 * manager.
 */
using MellaRix.Networking;
using MellaRix.Tools;
using UnityEngine;

namespace MellaRix.Measurement
{


	public class MeasurementManager : Singleton<MeasurementManager>
	{
		MeasurementTool _measurementTool;

		public GameObject MeasurementToolPrefab;

		private void Awake()
		{
			base.Awake();
			NetworkManager.Instance.Instantiate(go =>
			{
				_measurementTool = go.GetComponent<MeasurementTool>();
				ToolsManager.Instance.AddTool(ToolType.Measurement, _measurementTool);
				_measurementTool.Instantiate(this);

			}, MeasurementToolPrefab.name, Vector3.zero, Quaternion.identity, 0);
		}

		/// <summary>
		/// Starts as an empty handler so it can be invoked without a null check; listeners hear the
		/// new state before the tool changes.
		/// </summary>
		public System.Action<bool> OnToolEnable = (x) => { };
		/// <summary>
		/// Reads _measurementTool, which is set only after the network instantiation callback has
		/// run.
		/// </summary>
		public bool IsToolActive { get => _measurementTool.IsActive; }

		public void ActiveMeasurementTool()
		{
			if (IsToolActive)
			{
                return;
			}


			OnToolEnable(true);
			_measurementTool.Activate();
		}

		public void DeactiveMeasurementTool()
		{
			if (!IsToolActive)
			{
                return;
			}
            OnToolEnable(false);
			_measurementTool.Deactivate();
		}
	}
}
