/*
 * Renders six views from one camera and writes each as a PNG, named after its direction, into
 * Application.dataPath. CaptureSkybox pairs index i of positionInputs, rotationInputs and the
 * direction names, so both input arrays need at least six entries. For each view it moves the
 * camera, renders once into a temporary RenderTexture, reads the pixels back, and yields a frame
 * before the next view.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SkyboxCaptureUI : MonoBehaviour
{
    public Camera captureCamera;
    public InputField[] positionInputs;
    public InputField[] rotationInputs;
    public int textureWidth = 1024;
    public int textureHeight = 1024;
    private string[] directions = { "Front", "Back", "Left", "Right", "Up", "Down" };

    void Start()
    {
    }

    void OnCaptureButtonClicked()
    {
        StartCoroutine(CaptureSkybox());
    }

    IEnumerator CaptureSkybox()
    {
        for (int i = 0; i < 6; i++)
        {
            Vector3 position = ParseVector3(positionInputs[i].text);
            // The rotation text is read as Euler angles in degrees.
            Quaternion rotation = Quaternion.Euler(ParseVector3(rotationInputs[i].text));

            CaptureImage(position, rotation, directions[i]);

            yield return null;
        }

        Debug.Log("All images captured. You can now create the Skybox.");
    }

    void CaptureImage(Vector3 position, Quaternion rotation, string name)
    {
        // Position the camera
        captureCamera.transform.position = position;
        captureCamera.transform.rotation = rotation;

        // Create a RenderTexture
        RenderTexture renderTexture = new RenderTexture(textureWidth, textureHeight, 24);
        // The camera renders into this texture only while targetTexture is set; ReadPixels then
        // copies from RenderTexture.active.
        captureCamera.targetTexture = renderTexture;

        // Render the image
        Texture2D screenShot = new Texture2D(textureWidth, textureHeight, TextureFormat.RGB24, false);
        captureCamera.Render();

        RenderTexture.active = renderTexture;
        screenShot.ReadPixels(new Rect(0, 0, textureWidth, textureHeight), 0, 0);
        screenShot.Apply();

        // Cleanup
        captureCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(renderTexture);

        // Save the image as a PNG file
        byte[] bytes = screenShot.EncodeToPNG();
        File.WriteAllBytes(Application.dataPath + "/" + name + ".png", bytes);

        Debug.Log("Captured " + name + " image.");
    }

    Vector3 ParseVector3(string input)
    {
        // Expects "x, y, z" with a dot as decimal separator, so "1.5, 0, -2" gives (1.5, 0, -2).
        // Any count other than three parts logs an error and yields zero, and a non-numeric part
        // makes float.Parse throw.
        string[] components = input.Split(',');
        if (components.Length != 3)
        {
            Debug.LogError("Invalid Vector3 input: " + input);
            return Vector3.zero;
        }

        return new Vector3(float.Parse(components[0].Trim(), CultureInfo.InvariantCulture), float.Parse(components[1].Trim(), CultureInfo.InvariantCulture), float.Parse(components[2].Trim(), CultureInfo.InvariantCulture));
    }
}
