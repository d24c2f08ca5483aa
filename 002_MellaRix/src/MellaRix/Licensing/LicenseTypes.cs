using MellaRix.Localization;

namespace MellaRix.Licensing
{
    /// <summary>
    /// Licence editions; Viewer is the free edition (XVR only).
    /// </summary>
    public enum LicenseType
    {
        None,
        Free,
        Viewer,
        Pro,
        ProPlus,
        Studio,
        Showroom
    }

    /// <summary>
    /// Co-op state that the hand menu is built for: no session, an offline room, or hosting/joining
    /// a session whose licence allows (Work) or does not allow (NotWork) working on the model.
    /// </summary>
    public enum COOPType
    {
        None,
        Offline,
        HostWork,
        HostNotWork,
        JoinWork,
        JoinNotWork
    }

    /// <summary>
    /// Outcome of a licence verification: success, free mode, the licence read, and the error
    /// message when it failed.
    /// </summary>
    public struct VerificationResult
    {
        public bool VerificationSuccessful;
        public bool IsFreeVersion;
        public LicenseFile LicenseFile;
        public Message Error;
    }
}
