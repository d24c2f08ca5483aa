/*
 * Abstract exporter contract: subclasses implement StartExport and report through three public
 * callbacks, which stay null until assigned.
 */
namespace MellaRix.CADExport
{
    public abstract class ICADExporter
    {
        public System.Action<string> OnOBJExportStarted;
        public System.Action OnOBJExportSuccessful;
        public System.Action<System.Exception> OnOBJExportFailed;

        public abstract void StartExport();
    }
}
