/*
 * Exposes a current and a maximum progress count plus a status text.
 */
namespace CAD2VR.Utils
{
    public interface IProgressInfo
    {
        int CurrentProgress { get; }
        int MaximumProgress { get; }
        string ProgressStatus { get; }
    }
}
