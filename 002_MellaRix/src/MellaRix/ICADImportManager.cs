namespace MellaRix
{
    /// <summary>
    /// The scene's CAD import manager, reached as Singleton&lt;ICADImportManager&gt;.Instance; the
    /// counterpart of ICADExportManager.
    /// </summary>
    public abstract class ICADImportManager : Singleton<ICADImportManager>
    {
    }
}
