/// <summary>
/// Values shared across the app.
/// </summary>
public static class Constants
{
    /// <summary>
    /// The render queues of the app's materials (ScreenshotCamera imports them).
    /// </summary>
    public static class RenderQueues
    {
    }
}
