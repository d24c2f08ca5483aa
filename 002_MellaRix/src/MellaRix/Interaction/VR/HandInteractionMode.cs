/*
 * Both is 3, which equals Left 1 OR Right 2.
 */
namespace MellaRix.Interaction.VR
{
    public enum HandInteractionMode
    {
        None = 0,
        Left = 1,
        Right = 2,
        Both = 3
    }
}
