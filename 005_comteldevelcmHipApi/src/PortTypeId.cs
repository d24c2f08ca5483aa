// Stand-in for SWIG's generated PortTypeId.cs of the HIP wrapper (not regenerated here): members named by the callers only.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Port through which ProgrammingEngine.Initialize reaches the boxes.
/// </summary>
public enum PortTypeId {
  ePortCodeMeterUsb
}

}
