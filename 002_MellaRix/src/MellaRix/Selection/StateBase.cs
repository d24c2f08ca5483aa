/*
 * Per-hand flags, all false by default, that HandStateScript.HandState extends and HandStateScript
 * refreshes every frame.
 */
namespace MellaRix.Selection
{
    public class StateBase
    {
        public bool IsInteractiveSelecting = false;
        public bool IsHoveringUI = false;
        public bool IsFacingCamera = false;
        public bool IsTracked = false;
        public bool IsStable = false;
        public bool IsActive = false;
    }
}
