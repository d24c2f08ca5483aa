using UnityEngine;

namespace MellaRix.UI.HandMenu
{
	public class HandMenuHoverBone : MonoBehaviour
	{
		/// <summary>
		/// Raycasts run at most every 0.1 s of real time, independent of the time scale.
		/// </summary>
		private readonly float _timeInterval = 0.1f;
		public           float MaxDistance   = 10f;

		private HandMenuManager _hansMenu;
		private float           _pauseTime;

		private void Start()
		{
			_hansMenu = Singleton<HandMenuManager>.Instance;
		}

		private void Update()
		{
			// Raycasts run only while the hand menu is visible.
			if (_hansMenu.IsVisible && Time.realtimeSinceStartup > _pauseTime)
			{
				_pauseTime = Time.realtimeSinceStartup + _timeInterval;
				RaycastHit();
			}
		}

		/// <summary>
		/// Prüft per Raycast entlang der Vorwärtsrichtung, ob ein Hand‑Menü‑Button im vorgegebenen Abstand liegt,
		/// und ruft dessen <see cref="HandMenuButtonCollision.OnHover" /> auf.
		/// </summary>
		private void RaycastHit()
		{
			var ray = new Ray(transform.position, transform.forward);

			Debug.DrawRay(ray.origin, ray.direction, Color.black);

			// Only the first collider hit is checked, so a non-button in front hides a button
			// behind it. MaxDistance is in world units.
			if (Physics.Raycast(ray, out var hit, MaxDistance))
			{
				var buttonCollision = hit.collider.gameObject.GetComponent<HandMenuButtonCollision>();
				if (buttonCollision != null)
				{
					buttonCollision.OnHover();
				}
			}
		}
	}
}
