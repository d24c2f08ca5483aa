/// <summary>
/// Values shared across the app.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Render queue values of the app's materials (Unity's Background 1000, Geometry 2000,
    /// AlphaTest 2450, Transparent 3000, Overlay 4000), with the app's own slots between them.
    /// </summary>
    public static class RenderQueues
    {
        public const int Background = 1000;
        public const int Geometry = 2000;
        public const int AlphaTest = 2450;
        public const int Transparent = 3000;
        public const int Overlay = 4000;
    }
}
