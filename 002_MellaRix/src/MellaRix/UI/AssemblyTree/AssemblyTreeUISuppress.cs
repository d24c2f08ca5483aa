/*
 * Shows this object only while the assembly tree is suppressed. It subscribes in Awake and starts
 * hidden, and while active it turns its RectTransform by 0.5 degrees about Z each frame. It
 * unsubscribes on destroy only if the singleton still exists.
 */
using UnityEngine;

namespace MellaRix.UI.AssemblyTree
{
	public class AssemblyTreeUISuppress : MonoBehaviour
	{
		private RectTransform _rect;

		private void Awake()
		{
			Singleton<AssemblyTreeSuppress>.Instance.OnSuppress += Suppress;
			_rect = gameObject.GetComponent<RectTransform>();
			Suppress(false);
		}

		private void Suppress(bool isSuppress)
		{
			gameObject.SetActive(isSuppress);
		}

		private void OnDestroy()
		{
			if (Singleton<AssemblyTreeSuppress>.Exists())
			{
				Singleton<AssemblyTreeSuppress>.Instance.OnSuppress -= Suppress;
			}
		}

		private void Update()
		{
			var transform = _rect;
			transform.rotation *= Quaternion.Euler(0f, 0f, .5f);
		}
	}
}
