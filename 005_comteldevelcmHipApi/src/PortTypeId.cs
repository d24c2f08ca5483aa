// PortTypeId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): members named by the callers only.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Port through which ProgrammingEngine.Initialize reaches the boxes.
/// </summary>
public enum PortTypeId {
  ePortCodeMeterUsb
}

}
