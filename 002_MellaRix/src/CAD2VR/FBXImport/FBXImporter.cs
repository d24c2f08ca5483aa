/*
 * Runs FBXDataReader.Load on a background thread while the owner MonoBehaviour runs two
 * coroutines. One drives a ProgressHandler built from the reader and ModelImportBase's
 * UpdateProgress, and the other waits for the thread to end. Initialize must run before
 * StartImport, since it fetches the scene factory and creates the reader. The result goes to
 * ImportFailed when the reader recorded an exception, otherwise to ImportSuccessful with the scene
 * factory.
 */
using CAD2VR.DataModel;
using MellaRix;
using MellaRix.Data.Import;
using CAD2VR.Utils;
using System;
using System.Collections;
using System.Threading;
using UnityEngine;


namespace CAD2VR.FBXImport
{
    public class FBXImporter : I3DImporter
    {
        private MonoBehaviour _owner;
        private Thread _importThread;
        SceneFactory _sceneFactory;
        private FBXDataReader _fbxLoader;
        ProgressHandler _progressHandler;


        // Inherited from I3DImporter //////////////////////////////////////////////////
        public Action<I3DImporter, ISceneReader> ImportSuccessful { get; set; }
        public Action<I3DImporter, Exception> ImportFailed { get; set; }

        public void Abort()
        {
            // .NET has no Thread.Abort (it throws there): the reader is interrupted as RoutineThread does.
            _importThread.Interrupt();
        }
        
        public void Initialize(MonoBehaviour owner)
        {
            _owner = owner;
            _sceneFactory = Singleton<DataManager>.Instance.GetFactory();
            _fbxLoader = new FBXDataReader(_sceneFactory);
        }
        
        public void StartImport(string path)
        {
            _progressHandler = new ProgressHandler(_fbxLoader, Singleton<ModelImportBase>.Instance.UpdateProgress);
            _progressHandler.Start();
            _owner.StartCoroutine(_progressHandler.UpdateProgress());
            _importThread = new Thread(() => _fbxLoader.Load(path));
            _importThread.Start();
            _owner.StartCoroutine(WatchImporter());
        }
        ////////////////////////////////////////////////////////////////////////////////

        IEnumerator WatchImporter()
        {
            // Polls once per frame and reads ExceptionThrown only after the thread has finished.
            // Both callbacks are invoked directly, so they must be assigned before the import
            // ends.
            while (_importThread.IsAlive)
            {
                yield return null;
            }
            if (_fbxLoader.ExceptionThrown != null)
            {
                _progressHandler.Stop();
                ImportFailed(this, _fbxLoader.ExceptionThrown);
            }
            else
            {
                _progressHandler.Stop();
                ImportSuccessful(this, _sceneFactory);
            }
        }
    }
}
