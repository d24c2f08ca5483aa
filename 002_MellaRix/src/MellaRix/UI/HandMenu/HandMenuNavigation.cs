using System.Collections;
using UnityEngine;

namespace MellaRix.UI.HandMenu
{
	/// <summary>
	/// Keeps the menu on the left palm and opens or closes it from two angles: the palm facing the
	/// head, and the head looking at the palm.
	/// </summary>
	public class HandMenuNavigation : MonoBehaviour
	{
		public                                    Transform Hidden;
		public                                    Transform Visible;
		/// <summary>
		/// Seconds. With 0.2, the interpolation reaches 0.5 after 0.1 s.
		/// </summary>
		public                                    float     _animationDuration = 0.2f; // in seconds
		private                                   Direction _animationDirection = Direction.None;
		private                                   Coroutine _animationCoroutine;
		private                                   HandMenuManager _handMenuManager;
		private                                   HandMenuModuls _menuContainer;
		/// <summary>
		/// Angles are in degrees. _angleStop widens both limits while the menu is visible. With the
		/// defaults, the menu opens at hand ≤ 20° and head ≤ 25°, and closes only when the hand
		/// exceeds 30° or the head exceeds 35°, so it does not flicker near the limit.
		/// </summary>
		public                                    int _angleHand = 20;
		public                                    int _angleHead = 25;
		public                                    int _angleStop = 10;

		/// <summary>
		/// Initializiert die Menünavigation.
		/// </summary>
		public void Initialize(HandMenuManager handMenuManager, HandMenuModuls handMenuModuls)
		{
			_handMenuManager = handMenuManager;
			_menuContainer   = handMenuModuls;

			// The hand is fixed to the left one, here and in the angle checks.
			Singleton<VRInput.AnchorManager>.Instance.GetHand(Chirality.Left).Palm.AddAttachment(transform);
			// Puts the container in its hidden state and clears animation state before the first
			// Update.
			StopAnimation();
		}

		private void Update()
		{
			// Nothing happens until Initialize has supplied the container.
			if (_menuContainer == null) return;

			if (CheckForVisibilityAllowed())
			{
				// An animation starts only when the wanted state differs from the current one.
				if (!_handMenuManager.IsVisible)
					StartAnimation(Direction.Opening);
			}
			else
			{
				if (_handMenuManager.IsVisible)
					StartAnimation(Direction.Closing);
			}
		}

		private void OnDisable()
		{
			// Snaps the container to the hidden pose, so a later enable starts from a known state.
			StopAnimation();
		}

		/// <summary>
		/// Bestimmt, ob das Menü unter den gegebenen Winkel- und Hand/Headbedingungen sichtbar sein kann.
		/// Gibt true zurück, wenn eine Anzeige erlaubt ist.
		/// </summary>
		private bool CheckForVisibilityAllowed()
		{
			// Desktop mode and suspension always keep the menu closed.
			if (Singleton<XRMode.XRManager>.Instance.CurrentMode == XRMode.XRManager.Mode.Desktop) return false;
			if (_handMenuManager.IsSuspended) return false;

			// With a file in the environment but no local user, an offline room is requested and
			// the menu stays closed. This repeats every frame until LocalUser is set.
			if (UserPermissions.IsFileInEnvironment                  &&
			    Singleton<Networking.NetworkUserManager>.Instance.LocalUser == null)
			{
				Singleton<Networking.CoopManager>.Instance.EnterOfflineRoom();
				return false;
			}

			// Hand
			var angle = Vector3.Angle(Singleton<VRInput.AnchorManager>.Instance.GetHand(Chirality.Left).Palm.Rotation * Vector3.up,
			                          (Singleton<MainCamera<VRCamera>>.Instance.transform.position - Singleton<VRInput.AnchorManager>.Instance.GetHand(Chirality.Left).Palm.Position).normalized);

			// Angle between the palm's up axis and the direction from palm to camera. 0° means the
			// palm faces the head.
			if ((angle > _angleHand && !_handMenuManager.IsVisible) ||
			    (angle > (_angleHand + _angleStop) && _handMenuManager.IsVisible)) return false;


			// Head
			angle = Vector3.Angle(Singleton<MainCamera<VRCamera>>.Instance.transform.rotation * Vector3.forward,
			                      (Singleton<VRInput.AnchorManager>.Instance.GetHand(Chirality.Left).Palm.Position - Singleton<MainCamera<VRCamera>>.Instance.transform.position).normalized);

			// Angle between the camera's forward axis and the direction from camera to palm. 0°
			// means looking straight at the palm.
			if ((angle > _angleHead && !_handMenuManager.IsVisible) ||
			    (angle > (_angleHead + _angleStop) && _handMenuManager.IsVisible)) return false;

			return true;
		}

		/// <summary>
		/// Leitet den Öffnungs‑ oder Schließ‑Prozess ein.
		/// Falls bereits ein Open‑/Close‑Vorgang läuft, wird dieser zunächst beendet.
		/// </summary>
		private void StartAnimation(Direction direction)
		{
			if (direction == Direction.None) return;

			if (_animationCoroutine != null)
			{
				// A repeat request for the running direction lets that animation continue. A
				// reversal stops it first.
				if (_animationDirection == direction) return;

				StopAnimation();
			}

			_animationCoroutine = StartCoroutine(Animation(direction));
		}

		/// <summary>
		/// Stoppt jede laufende Animation und setzt die zugehörige Coroutine zurück.
		/// Ruft <see cref="AnimationFinished" /> auf.
		/// </summary>
		private void StopAnimation()
		{
			if (_menuContainer != null && !_menuContainer.transform.Equals(Visible.transform))
			{
				_menuContainer.transform.localPosition = Hidden.localPosition;
				_menuContainer.transform.localRotation = Hidden.localRotation;
				_menuContainer.transform.localScale    = Hidden.localScale;
				_menuContainer.gameObject.SetActive(false);
			}

			if (_animationCoroutine != null) StopCoroutine(_animationCoroutine);
			AnimationFinished();
		}

		/// <summary>
		/// Coroutine, die die Positions-, Rotations- und Skalierungswerte
		/// von der Hidden-Position zur Visible-Position (bzw. umgekehrt)
		/// in <c>_animationDuration</c> Sekunden interpoliert.
		/// Schaltet die Sichtbarkeit des Containers je nach Richtung an/aus.
		/// </summary>
		private IEnumerator Animation(Direction direction)
		{
			_animationDirection = direction;

			// Uses scaled Time.time, so a time scale of 0 freezes the animation.
			var start       = Time.time;
			var opening     = _animationDirection == Direction.Opening;
			var transformOf = opening ? Hidden : Visible;
			var transformTo = opening ? Visible : Hidden;

			if (opening)
			{
				// Activated before the first frame so the opening is visible. When closing, the
				// container stays active until AnimationFinished.
				_menuContainer.gameObject.SetActive(true);
			}

			float lerpValue;
			while (true)
			{
				lerpValue = (Time.time - start) / _animationDuration;
				if (lerpValue > 1) lerpValue = 1f;

				_menuContainer.transform.localPosition = Vector3.Lerp(transformOf.localPosition, transformTo.localPosition, lerpValue);
				_menuContainer.transform.localRotation = Quaternion.Lerp(transformOf.localRotation, transformTo.localRotation, lerpValue);
				_menuContainer.transform.localScale    = Vector3.Lerp(transformOf.localScale,    transformTo.localScale,    lerpValue);

				// The exact comparison holds because lerpValue is clamped to exactly 1f above.
				if (lerpValue == 1) break;

				yield return null;
			}

			AnimationFinished();
		}

		/// <summary>
		/// Wird nach einer abgeschlossenen Animation ausgeführt.
		/// Ist die Animation ein Schließ-Vorgang, wird der Container ausgeblendet.
		/// Der <c>_animationDirection</c> und die Coroutine werden zurückgesetzt.
		/// </summary>
		private void AnimationFinished()
		{
			// Only closing hides the container. Opening leaves it active.
			switch (_animationDirection)
			{
				case Direction.Opening:
					break;
				case Direction.Closing:
					_menuContainer.gameObject.SetActive(false);
					break;
			}

			// Clearing both fields is what lets StartAnimation accept the next request.
			_animationDirection = Direction.None;
			_animationCoroutine = null;
		}
	}
}
