// Stand-in for the Oculus Integration's OVRInput (a device SDK, not rebuilt): no controller, every axis reads 0.

/// <summary>Oculus controller input: no controller is connected.</summary>
public static class OVRInput
{
    /// <summary>Raw one-dimensional axes.</summary>
    public enum RawAxis1D
    {
        None = 0,
        LIndexTrigger = 0x01,
        LHandTrigger = 0x04,
        RIndexTrigger = 0x02,
        RHandTrigger = 0x08,
    }

    /// <summary>The axis value: always 0 (no controller).</summary>
    public static float Get(RawAxis1D axis)
    {
        return 0f;
    }
}
