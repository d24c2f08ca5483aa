/*
 * Builds the two-line progress text for an import and forwards it to
 * ModelImportManager.OnImportProgress. Initialize must be called first, or the forwarding call has
 * no manager.
 */
using MellaRix.Localization;

namespace MellaRix.Data.Import
{
    public class ImportProgress
    {
        private ModelImportManager _modelImportManager;
        
        public void Initialize(ModelImportManager modelImportManager)
        {
            _modelImportManager = modelImportManager;
        }
        
        public void UpdateProgress(string currentFile, int numberOfFiles, int fileStatus, float percent, string statusTopline)
        {
            string currentFileRelative = IOUtility.GetFileName(currentFile);
            string statusSubline = "";
            // When the file name from IOUtility.GetFileName is empty, the subline stays empty.
            if (currentFileRelative.Length > 0)
            {
                statusSubline += LocalizationManager.Instance.Messages.PROGRESS_IMPORT_FILE.Msg;
                // Example: with name "a.step", numberOfFiles 3 and fileStatus 2, the subline is
                // the import message followed by " 2/3: a.step"; with a single file the counter is
                // left out.
                if (numberOfFiles > 1)
                {
                    statusSubline += " " + fileStatus + "/" + numberOfFiles;
                }
                statusSubline += ": " + currentFileRelative;
            }
            
            ProgressContainer progress = new ProgressContainer() {
                Percent = percent,
                StatusTopline = statusTopline,
                StatusSubline = statusSubline
            };
            _modelImportManager.OnImportProgress(progress);
        }
    }
}
