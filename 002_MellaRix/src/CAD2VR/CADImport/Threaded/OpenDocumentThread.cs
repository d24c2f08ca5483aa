/*
 * Opens the document at the given path through the Dtk API inside a RoutineThread and keeps the
 * resulting main document in outMainDoc for the caller to read afterwards.
 */
using LorneNex;

namespace CAD2VR.CADImport.Threaded
{
    public class OpenDocumentThread : RoutineThread
    {
        private IDtk_API inApi;
        private string inPath;

        public IDtk_MainDoc outMainDoc;

        public OpenDocumentThread(IDtk_API api, string path)
        {
            inApi = api;
            inPath = path;
        }

        protected override void ThreadFunction()
        {
            IDtk_MainDoc mainDoc = inApi.OpenDocument(inPath);
            outMainDoc = mainDoc;
        }
    }
}
