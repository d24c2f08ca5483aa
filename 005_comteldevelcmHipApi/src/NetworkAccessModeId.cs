// NetworkAccessModeId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): members named by the callers only.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Network access mode that ProgrammingEngine.Initialize uses for the target and the security side.
/// </summary>
public enum NetworkAccessModeId {
  eNetworkSearching
}

}
