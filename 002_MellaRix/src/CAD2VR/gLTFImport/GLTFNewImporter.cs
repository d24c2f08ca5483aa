using System;
using System.Collections;
using System.IO;
using CAD2VR.DataModel;
using CAD2VR.Utils;
using MellaRix;
using MellaRix.Data.Import;
using UnityEngine;

namespace CAD2VR.gLTFImport
{
    /// <summary>
    /// The app's glTF importer (.gltf with its .bin files, .glb): the glTF reader loads the file
    /// (deferred when there is a separate .bin), then the nodes are built into the scene model of
    /// the <see cref="DataManager"/> and the scene is reported as imported.
    /// </summary>
    public class GLTFNewImporter : I3DImporter
    {
        /// <summary>Seconds without any progress after which a deferred import counts as failed.</summary>
        private const float StallTimeout = 120f;

        private MonoBehaviour _owner;
        private SceneFactory _factory;
        private GLTFCustomImporter _importer;
        private ProgressHandler _progressHandler;
        private string _path;
        private bool _finished;
        private bool _aborted;

        public Action<I3DImporter, ISceneReader> ImportSuccessful { get; set; }
        public Action<I3DImporter, Exception> ImportFailed { get; set; }

        public void Initialize(MonoBehaviour owner)
        {
            _owner = owner;
            _factory = Singleton<DataManager>.Instance.GetFactory();
        }

        public void StartImport(string path)
        {
            _path = path;
            _finished = false;
            _aborted = false;
            _importer = new GLTFCustomImporter { ProgressStatus = "Reading " + Path.GetFileName(path) };
            _progressHandler = new ProgressHandler(_importer, Singleton<ModelImportBase>.Instance.UpdateProgress);
            _progressHandler.Start();
            _owner.StartCoroutine(_progressHandler.UpdateProgress());
            try
            {
                if (!File.Exists(path))
                    throw new FileNotFoundException("File was not found", path);
                _importer.Load(_owner, path, OnLoaded);
                if (!_finished)
                    _owner.StartCoroutine(WatchStall());
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        /// <summary>Stops reporting; a running deferred load is left to end unseen.</summary>
        public void Abort()
        {
            _aborted = true;
            _progressHandler?.Stop();
        }

        private void OnLoaded()
        {
            if (_finished || _aborted)
                return;
            _finished = true;
            try
            {
                var result = GLTFInternalNode.For(_importer) ?? throw new InvalidDataException("The glTF file holds no scene: " + _path);
                _importer.ProgressStatus = "Creating scene";
                result.Build(_factory, Path.GetFileName(_path));
                _progressHandler.Stop();
                ImportSuccessful?.Invoke(this, _factory);
            }
            catch (Exception e)
            {
                _finished = false;
                Fail(e);
            }
        }

        /// <summary>A deferred load whose stage failed never finishes; it is reported as failed.</summary>
        private IEnumerator WatchStall()
        {
            var lastProgress = -1;
            var since = Time.realtimeSinceStartup;
            while (!_finished && !_aborted)
            {
                if (_importer.CurrentProgress != lastProgress)
                {
                    lastProgress = _importer.CurrentProgress;
                    since = Time.realtimeSinceStartup;
                }
                else if (Time.realtimeSinceStartup - since > StallTimeout)
                {
                    Fail(new TimeoutException("The glTF import stopped: " + _path));
                    yield break;
                }
                yield return null;
            }
        }

        private void Fail(Exception e)
        {
            if (_finished)
                return;
            _finished = true;
            _progressHandler?.Stop();
            ImportFailed?.Invoke(this, e);
        }
    }
}
