namespace MellaRix.Networking.PeerNetwork
{
    /// <summary>
    /// Connection state of a peer found on the local network ("Diconnected" is the spelling the
    /// callers use).
    /// </summary>
    public enum PeerStatus
    {
        None,
        Connected,
        Diconnected,
        ReConnected,
        SleepMode
    }

    /// <summary>
    /// What the user chose for a peer in the peer list: nothing, connect automatically, or
    /// suppress it; Refresh leaves the choice as it is.
    /// </summary>
    public enum PeerUIStatus
    {
        None,
        AutoConnect,
        Suppress,
        Refresh
    }
}
