/*
 * Captures a 360° view from captureCamera and shows it around the camera. It renders a cubemap,
 * converts it to a 2:1 equirectangular texture with the hidden shader, writes a PNG under
 * Application.dataPath, and maps the texture onto a scaled sphere parented to this object. A
 * previous sphere is destroyed before each new capture.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace MellaRix.Tools.Skybox
{
    public class Capture360 : MonoBehaviour
    {
        public Camera captureCamera;
        /// <summary>
        /// Edge length of each cube face. The equirectangular result is twice as wide, so 1024
        /// gives 2048×1024.
        /// </summary>
        public int cubemapSize = 1024;
        /// <summary>
        /// When false, StartCapture360 does nothing. CaptureCubemap can still be started directly.
        /// </summary>
        public bool autoCapture = true;
        private GameObject photoSphere;

        public void StartCapture360()
        {
            if (autoCapture)
            {
                StartCoroutine(CaptureCubemap());
            }
        }

        public IEnumerator CaptureCubemap()
        {
            // Removing the old sphere first keeps it out of the new capture.
            if (photoSphere != null)
            {
                photoSphere.SetActive(false);
                Destroy(photoSphere);
                photoSphere = null;
            }

            RenderTexture cubemap = new RenderTexture(cubemapSize, cubemapSize, 24)
            {
                dimension = UnityEngine.Rendering.TextureDimension.Cube,
                antiAliasing = 8
            };

            captureCamera.RenderToCubemap(cubemap);

            Texture2D equirectangularTexture = new Texture2D(cubemapSize * 2, cubemapSize, TextureFormat.RGB24, false);
            // The conversion must finish before the cubemap is released on the next line.
            yield return StartCoroutine(ConvertCubemapToEquirectangular(cubemap, equirectangularTexture));
            cubemap.Release();
            Destroy(cubemap);

            byte[] bytes = equirectangularTexture.EncodeToPNG();
            // Each capture overwrites the same file name.
            File.WriteAllBytes(Application.dataPath + "/360Photo.png", bytes);

            SetTextureAsSphereBackground(equirectangularTexture);

            Debug.Log("360 Photo captured and set as background.");
        }

        /// <summary>
        /// Draws a full-screen pass of the shader into a temporary target of the output size, then
        /// reads it back into the CPU texture. If the shader cannot be found, it logs an error and
        /// ends without writing the texture.
        /// </summary>
        IEnumerator ConvertCubemapToEquirectangular(RenderTexture cubemap, Texture2D equirectangularTexture)
        {
            Shader cubemapToEquirect = Shader.Find("Hidden/CubemapToEquirectangular");
            if (cubemapToEquirect == null)
            {
                Debug.LogError("Shader not found!");
                yield break;
            }

            Material mat = new Material(cubemapToEquirect);
            mat.SetTexture("_Cube", cubemap);

            RenderTexture tempRT = RenderTexture.GetTemporary(equirectangularTexture.width,
                equirectangularTexture.height);
            Graphics.Blit(null, tempRT, mat);

            // ReadPixels copies from the active render texture, so tempRT must be made active
            // first.
            RenderTexture.active = tempRT;
            equirectangularTexture.ReadPixels(new Rect(0, 0, tempRT.width, tempRT.height), 0, 0);
            equirectangularTexture.Apply();

            RenderTexture.ReleaseTemporary(tempRT);
            yield return null;
        }

        void SetTextureAsSphereBackground(Texture2D texture)
        {
            GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            photoSphere = sphere;
            // A scale of 50 gives a sphere diameter of 50 units, since the primitive's diameter is
            // 1.
            sphere.transform.localScale = new Vector3(50, 50, 50);

            var meshFilter = sphere.GetComponent<MeshFilter>();
            // Reading .mesh gives this renderer its own mesh instance, so the primitive's shared
            // mesh keeps its normals.
            Mesh mesh = meshFilter.mesh;
            Vector3[] normals = mesh.normals;
            for (int i = 0; i < normals.Length; i++)
            {
                // Negates every normal so they point into the sphere.
                normals[i] = -normals[i];
            }

            mesh.normals = normals;

            Material sphereMaterial = new Material(Shader.Find("UI/Unlit/Transparent"));

            sphereMaterial.mainTexture = texture;

            sphereMaterial.mainTextureOffset = new Vector2(0.04f, -0.15f);

            sphere.GetComponent<Renderer>().material = sphereMaterial;

            sphere.transform.SetParent(transform);
            sphere.transform.position = captureCamera.transform.position;
            // localPosition is set after position, so the sphere ends up centred on this object,
            // not on the camera.
            sphere.transform.localPosition = Vector3.zero;
            sphere.transform.rotation = captureCamera.transform.rotation;
        }
    }
}
