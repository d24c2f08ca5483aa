/*
 * Draws a full-screen colored quad after the attached camera renders, fading its alpha from opaque
 * to transparent over FadeTime once FadeIn is called.
 */
using System.Collections;
using UnityEngine;

namespace MellaRix.Tools.Teleport
{
    [RequireComponent(typeof(Camera))]
    public class ScreenFade : MonoBehaviour
    {
        public float FadeTime = 0.4f;
        public Color FadeColor = new Color(0.01f, 0.01f, 0.01f, 1f);
        private Material _fadeMaterial;
        private YieldInstruction _fadeInstruction = new WaitForEndOfFrame();


        private bool _isFading;

        private void Awake()
        {
            _fadeMaterial = new Material(Shader.Find("MellaRix/Unlit/Transparent"));
            // ZTest Always lets the quad draw over everything already in the depth buffer.
            _fadeMaterial.SetInt("_ZTest", (int)UnityEngine.Rendering.CompareFunction.Always);
        }

        private void OnDestroy()
        {
            if (_fadeMaterial != null)
            {
                Destroy(_fadeMaterial);
            }
        }

        /// <summary>
        /// Enable screen fade
        /// </summary>
        public void FadeIn()
        {
            StartCoroutine(FadeInRoutine());
        }

        /// <summary>
        /// Fades the screen
        /// </summary>
        private IEnumerator FadeInRoutine()
        {
            float elapsedTime = 0f;
            _fadeMaterial.color = FadeColor;
            Color color = FadeColor;
            _isFading = true;
            while (elapsedTime < FadeTime)
            {
                yield return _fadeInstruction;
                elapsedTime += Time.deltaTime;

                // Alpha falls linearly from 1 to 0: with FadeTime 1, alpha is 0.75 after a quarter
                // second. A FadeTime of zero or less skips the loop, so nothing is drawn.
                color.a = 1f - Mathf.Clamp01(elapsedTime / FadeTime);

                _fadeMaterial.color = color;
            }
            _isFading = false;
        }

        /// <summary>
        /// Called after rendering for manual blit
        /// </summary>
        private void OnPostRender()
        {
            // Runs on the Camera this component requires; the quad is drawn only while a fade
            // routine is active.
            if (_isFading)
            {
                _fadeMaterial.SetPass(0);
                GL.PushMatrix();
                // LoadOrtho maps the screen to the 0 to 1 range, so the vertices below cover the
                // whole view.
                GL.LoadOrtho();
                GL.Color(_fadeMaterial.color);
                GL.Begin(GL.QUADS);

                GL.Vertex3(0, 0, -12f);
                GL.Vertex3(0, 1, -12f);
                GL.Vertex3(1, 1, -12f);
                GL.Vertex3(1, 0, -12f);
                GL.End();
                GL.PopMatrix();
            }
        }
    }
}
