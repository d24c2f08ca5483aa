// Stand-in for SWIG's generated NetworkAccessModeId.cs of the HIP wrapper (not regenerated here): members named by the callers only.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Network access mode that ProgrammingEngine.Initialize uses for the target and the security side.
/// </summary>
public enum NetworkAccessModeId {
  eNetworkSearching
}

}
