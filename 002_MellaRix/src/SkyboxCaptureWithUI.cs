/*
 * Captures six direction views from one camera, stepped by hand. Each time isActive is set, Update
 * consumes the flag once and either starts a session or captures the current direction and
 * advances. Between presses, the user positions the camera, guided by a log line and an on-screen
 * box naming the direction. Images are written as PNGs into Application.dataPath.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SkyboxCaptureWithUI : MonoBehaviour
{
    public Camera captureCamera;
    public int textureWidth = 1024;
    public int textureHeight = 1024;
    private string[] directions = { "Front", "Back", "Left", "Right", "Up", "Down" };
    private int currentDirectionIndex = 0;
    private bool capturing = false;
    private bool readyToCapture = false;

    // Flag to indicate when to start the capture process
    public bool isActive = false;

    void Update()
    {
        if (isActive)
        {
            isActive = false; // Reset the flag immediately

            // The first press starts a session without capturing, and each later press captures
            // the current index, so six captures need seven presses.
            if (!capturing)
            {
                StartCapture();
            }
            else if (readyToCapture)
            {
                // Perform the capture when ready (e.g., user input)
                CaptureImage();

                // Move to the next direction
                currentDirectionIndex++;

                if (currentDirectionIndex >= directions.Length)
                {
                    Debug.Log("All images captured.");
                    // With capturing false, the next press starts again at Front, and the
                    // on-screen box is hidden.
                    capturing = false;
                }
                else
                {
                    readyToCapture = false;
                    ShowInstructions();
                }
            }
        }
    }

    void StartCapture()
    {
        if (captureCamera == null)
        {
            Debug.LogError("No camera assigned.");
            return;
        }

        currentDirectionIndex = 0;
        capturing = true;
        readyToCapture = false;
        ShowInstructions();
    }

    void ShowInstructions()
    {
        Debug.Log("Position the camera for the " + directions[currentDirectionIndex] + " view.");
        // readyToCapture becomes true at once, so while a session runs, the next press captures.
        readyToCapture = true;
    }

    void CaptureImage()
    {
        // Create a RenderTexture
        RenderTexture renderTexture = new RenderTexture(textureWidth, textureHeight, 24);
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
        // The file name comes from the index before Update increments it.
        File.WriteAllBytes(Application.dataPath + "/" + directions[currentDirectionIndex] + ".png", bytes);

        Debug.Log("Captured " + directions[currentDirectionIndex] + " image.");

        // Show instructions for the next capture
        ShowInstructions();
    }

    void OnGUI()
    {
        if (capturing)
        {
            // A 1024 × 1024 box centred on the screen; its size is fixed and not tied to
            // textureWidth or textureHeight.
            GUI.Box(new Rect(Screen.width / 2 - 512, Screen.height / 2 - 512, 1024, 1024), "Position camera for " + directions[currentDirectionIndex]);

        }
    }
}
