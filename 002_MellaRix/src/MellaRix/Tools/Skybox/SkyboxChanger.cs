/*
 * Two skybox utilities. One swaps the scene skybox and refreshes environment lighting, either when
 * called or once when the isActive flag is set in the Inspector. The other turns captureCamera
 * through six orientations from the origin and saves each view as a PNG named from imageNames.
 */
using System.Collections;
using System.IO;
using MellaRix.Networking;
using UnityEngine;

namespace MellaRix.Tools.Skybox
{
    public class SkyboxChanger : MonoBehaviour
    {
        public Material skyboxMaterial;
        /// <summary>
        /// Works as a one-shot trigger. Update clears it before applying skyboxMaterial.
        /// </summary>
        public bool isActive = false;

        public int textureWidth = 1024;
        public int textureHeight = 1024;
        /// <summary>
        /// Output file names, indexed in the same order as the capture rotations. At least six
        /// entries are needed.
        /// </summary>
        public string[] imageNames = { "Front", "Back", "Left", "Right", "Up", "Down" };
        public Camera captureCamera;

        private string[] directions = { "Front", "Back", "Left", "Right", "Up", "Down" };
        private Vector3[] cameraPositions;
        private Quaternion[] cameraRotations;

        private void Update()
        {
            if (isActive)
            {
                isActive = false;
                AddSkyboxChanger(skyboxMaterial);
            }
        }

        public void AddSkyboxChanger(Material skyboxMaterial)
        {
            RenderSettings.skybox = skyboxMaterial;
            // Refreshes ambient lighting and reflections so they match the new skybox.
            DynamicGI.UpdateEnvironment();
        }

        /// <summary>
        /// Index order matches imageNames. Yaw 0, 180, -90 and 90 face front, back, left and right.
        /// Pitch -90 and 90 face up and down.
        /// </summary>
        private void SkyboxCapture()
        {
            cameraPositions = new Vector3[6];
            cameraRotations = new Quaternion[6];

            cameraPositions[0] = new Vector3(0, 0, 0);
            cameraRotations[0] = Quaternion.Euler(0, 0, 0);

            cameraPositions[1] = new Vector3(0, 0, 0);
            cameraRotations[1] = Quaternion.Euler(0, 180, 0);

            cameraPositions[2] = new Vector3(0, 0, 0);
            cameraRotations[2] = Quaternion.Euler(0, -90, 0);

            cameraPositions[3] = new Vector3(0, 0, 0);
            cameraRotations[3] = Quaternion.Euler(0, 90, 0);

            cameraPositions[4] = new Vector3(0, 0, 0);
            cameraRotations[4] = Quaternion.Euler(-90, 0, 0);

            cameraPositions[5] = new Vector3(0, 0, 0);
            cameraRotations[5] = Quaternion.Euler(90, 0, 0);

            StartCoroutine(CaptureSkybox());
        }

        /// <summary>
        /// Each face waits for the end of the frame after the camera moves. It renders into a fresh
        /// square target, reads the pixels back and writes the PNG, then moves to the next face.
        /// </summary>
        private IEnumerator CaptureSkybox()
        {
            for (int i = 0; i < 6; i++)
            {
                captureCamera.transform.position = cameraPositions[i];
                captureCamera.transform.rotation = cameraRotations[i];

                yield return new WaitForEndOfFrame();

                RenderTexture renderTexture = new RenderTexture(textureWidth, textureHeight, 24);
                captureCamera.targetTexture = renderTexture;

                Texture2D texture = new Texture2D(textureWidth, textureHeight, TextureFormat.RGB24, false);
                captureCamera.Render();
                RenderTexture.active = renderTexture;
                texture.ReadPixels(new Rect(0, 0, textureWidth, textureHeight), 0, 0);
                texture.Apply();

                // Clearing the target and the active texture returns the camera to normal
                // rendering before the temporary texture is destroyed.
                captureCamera.targetTexture = null;
                RenderTexture.active = null;
                Destroy(renderTexture);

                byte[] bytes = texture.EncodeToPNG();

                File.WriteAllBytes(Application.dataPath + "/" + imageNames[i] + ".png", bytes);
                Debug.Log("Captured " + imageNames[i] + " image.");
            }

            Debug.Log("All images captured. You can now create the Skybox.");
        }
    }
}
