using UnityEngine;

namespace MellaRix.UI.HandMenu
{
	[RequireComponent(typeof(BoxCollider))]
	public class HandMenuTriger : MonoBehaviour
	{
		public  Chirality  Chirality;
		private BoxCollider _boxCollider;

		/// <summary>
		/// Local collider values, applied once in Initialize. Later changes to these fields are not
		/// applied.
		/// </summary>
		public Vector3 ColliderCenter = new(-0.002242043f, -0.001500053f, -0.01449809f);
		public Vector3 ColliderSize   = new(0.01274480f, 0.008335624f, 0.03252710f);

		private void Awake()
		{
			_boxCollider = GetComponent<BoxCollider>();
			SetColliderActive(false);
		}

		/// <summary>
		/// Initialisiert den Trigger und richtet den
		/// Distanz‑Hover‑Event‑Handler ein.
		/// </summary>
		public void Initialize(HandMenuButtonInteraction buttonBase)
		{
			// The trigger object exists only while distance hover reports true.
			buttonBase.OnDistanceHover += DistanceHover;

			_boxCollider = GetComponent<BoxCollider>();
			SetColliderSize();
			SetColliderActive(false);
		}

		/// <summary>
		/// Aktiviert oder deaktiviert den Trigger abhängig vom Distanz‑Hover.
		/// </summary>
		private void DistanceHover(bool isEnable)
		{
			SetColliderActive(isEnable);
		}

		/// <summary>
		/// Aktiviert oder deaktiviert den GameObject, der den BoxCollider enthält.
		/// </summary>
		private void SetColliderActive(bool isEnable)
		{
			// Switches the whole GameObject that carries the collider, not only the collider
			// component.
			_boxCollider.gameObject.SetActive(isEnable);
		}

		/// <summary>
		/// Schreibt die Collider‑Werte auf das BoxCollider‑Objekt.
		/// </summary>
		private void SetColliderSize()
		{
			_boxCollider.center = ColliderCenter;
			_boxCollider.size = ColliderSize;
		}
	}
}
