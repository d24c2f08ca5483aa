/*
 * Draws a quad over the whole viewport after this camera renders. The quad's alpha rises to opaque
 * over the first half of FadeTime, OnMidpointReached is invoked, and the alpha then falls back to
 * transparent over the second half. Fade starts FadeRoutine and replaces any run still in
 * progress. The routine writes only the alpha of _currentColor and copies it to the material each
 * frame. OnPostRender draws while the routine's flag is set. Unscaled time keeps the fade running
 * even when Time.timeScale is zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

namespace MellaRix.Tools.Screenshot
{
	[RequireComponent(typeof(Camera))]
	public class CrossFade : MonoBehaviour
	{
		private YieldInstruction _fadeInstruction = new WaitForEndOfFrame();
		public Color FadeColor = Color.black;
		public float FadeTime = 0.4f;
		public System.Action OnMidpointReached = () => { };
		private Material _fadeMaterial;
		private Color _currentColor;
		private bool _isFading = false;
		private Coroutine _fadeCoroutine;

		void Awake()
		{
			_fadeMaterial = new Material(Shader.Find("MellaRix/Unlit/Transparent"));
			// ZTest Always lets the quad cover all scene geometry, whatever its depth.
			_fadeMaterial.SetInt("_ZTest", (int)CompareFunction.Always);
			
			var fadeColor = FadeColor;
			// The material starts fully transparent, and FadeRoutine reads this alpha as its
			// starting value.
			fadeColor.a = 0;
			_fadeMaterial.color = fadeColor;
		}

		void OnDestroy()
		{
			if (_fadeMaterial == null)
				return;
			Destroy(_fadeMaterial);
		}

		public void Fade()
		{
			if (_fadeCoroutine != null)
				StopCoroutine(_fadeCoroutine);
			_fadeCoroutine = StartCoroutine(FadeRoutine());
		}

		IEnumerator FadeRoutine()
		{

			float elapsedTime = 0;
			float halfFadeTime = FadeTime / 2;
			// A restarted fade rises from the material's current alpha, not from zero. For
			// example, with FadeTime 0.4 the half is 0.2, so 0.1 seconds in the alpha is halfway
			// between startAlpha and 1.
			float startAlpha = _fadeMaterial.color.a;
			_isFading = true;
			// Fade In
			do
			{
				// The do-while runs at least one frame per half, even when halfFadeTime is already
				// exceeded.
				yield return _fadeInstruction;
				elapsedTime += Time.unscaledDeltaTime;
				_currentColor.a = Mathf.Lerp(startAlpha, 1, Mathf.Clamp01(elapsedTime / halfFadeTime));
				_fadeMaterial.color = _currentColor;
			} while (elapsedTime < halfFadeTime);
			OnMidpointReached();
			// Fade Out
			elapsedTime = 0;
			do
			{
				yield return _fadeInstruction;
				elapsedTime += Time.unscaledDeltaTime;
				// The second half always starts from fully opaque, whatever alpha the first half
				// began at.
				_currentColor.a = 1 - Mathf.Clamp01(elapsedTime / halfFadeTime);
				_fadeMaterial.color = _currentColor;
			} while (elapsedTime < halfFadeTime);

			_isFading = false;
		}

		void OnPostRender()
		{
			if (!_isFading)
				return;

			_fadeMaterial.SetPass(0);

			GL.PushMatrix();
			// LoadOrtho maps 0..1 to the viewport, so these four vertices span the full camera
			// image.
			GL.LoadOrtho(); // Load an orthographic projection

			GL.Color(_currentColor);
			GL.Begin(GL.QUADS);
			GL.Vertex3(0, 0, -12); // bottom left
			GL.Vertex3(0, 1, -12); // top left
			GL.Vertex3(1, 1, -12); // top right
			GL.Vertex3(1, 0, -12); // bottom right
			GL.End();

			GL.PopMatrix();
		}
	}
}
