/*
 * Names hand bone segments and fingers, both enums with None as 0 and Palm as 6.
 */
namespace MellaRix.Interactions
{
    public enum BoneType
    {
        None = 0,
        Proximal = 1,
        Middle = 2,
        Distal = 3,
        Tip = 4,
        Grip = 5,
        Palm = 6
    }

    public enum FingersType
    {
        None = 0,
        Thumb = 1,
        Index = 2,
        Middle = 3,
        Ring = 4,
        Pinky = 5,
        Palm = 6
    }
}
