namespace MellaRix.Ergonomics.Warning
{
    /// <summary>
    /// Warning stage of the collision check, sent as an int to every client: nothing, the body,
    /// a hand, or both touch design geometry.
    /// </summary>
    public enum State
    {
        IDLE,
        BODY,
        HAND,
        HAND_AND_BODY
    }
}
