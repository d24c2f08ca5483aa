/*
 * Entry point for loading a glTF or GLB file. Load stores the owner and completion callback, then
 * the file format is taken from the Format argument or the file extension. If a ".bin" file with
 * the same base name sits in the same directory, GLTFAsyncImporter runs; otherwise
 * GLTFDirectImport does. Each receives this object, the owner, the path and the shared import
 * settings. The nested ImportTask types model work units that wait on other tasks and finish on
 * the main thread through OnCoroutine.
 */
using CAD2VR.Utils;
using Siccity.GLTFUtility;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

namespace CAD2VR.gLTFImport
{
    public class GLTFCustomImporter : IProgressInfo
    {
        private string _filepath;
        private MonoBehaviour _owner;
        private Siccity.GLTFUtility.ImportSettings _importSettings;

        public UnityEvent ImportFinish = new UnityEvent();

        /// <summary>
        /// Adds a typed Result to a task, plus a way to run the whole task on the calling thread.
        /// </summary>
        public abstract class ImportTask<TReturn> : ImportTask
        {
            public TReturn Result = default(TReturn);

            public ImportTask(params ImportTask[] waitFor) : base(waitFor) { }

            /// <summary>
            /// Task.RunSynchronously throws if the task was already started, so call this only on
            /// an unstarted task. The coroutine is then drained in a tight loop with no frame
            /// yields, and its Result is returned.
            /// </summary>
            public TReturn RunSynchronously()
            {
                task.RunSynchronously();
                System.Collections.IEnumerator en = OnCoroutine();
                while (en.MoveNext()) { }
                return Result;
            }
        }

        public abstract class ImportTask
        {
            public Task task;
            public readonly ImportTask[] waitFor;
            /// <summary>
            /// This is true when every dependency has completed. With no dependencies, All returns
            /// true, so the task is ready at once.
            /// </summary>
            public bool IsReady => waitFor.All(x => x.IsCompleted);
            public bool IsCompleted { get; protected set; }
            public ImportTask(params ImportTask[] waitFor)
            {
                IsCompleted = false;
                this.waitFor = waitFor;
            }

            /// <summary>
            /// Main thread execution!
            /// </summary>
            public virtual System.Collections.IEnumerator OnCoroutine(Action<float> onProgress = null)
            {
                // The base version only marks the task complete, so overrides must set IsCompleted
                // themselves.
                IsCompleted = true;
                yield break;
            }
        }

        /// <summary>
        /// Owner and callback are stored before importing because the importers receive _owner when
        /// they are constructed.
        /// </summary>
        public void Load(MonoBehaviour owner, string path, Action finish)
        {
            Finish = finish;
            _owner = owner;
            CustomImporter(path);
        }

        public System.Action Finish = () => { };

        public GLTFCustomImporter()
        {
            _importSettings = new Siccity.GLTFUtility.ImportSettings();
            _importSettings.shaderOverrides.GetDefaultSpecular();
        }

        /// <summary>
        /// Stores the path first because the parameterless overload and IsAsync both read
        /// _filepath.
        /// </summary>
        public void LoadFromFile(string filepath, Format format = Format.AUTO)
        {
            _filepath = filepath;
            LoadFromFile(format);
        }

        public int CurrentProgress { get; set; }
        public int MaximumProgress => 100;
        public string ProgressStatus { get; set; }

        /// <summary>
        /// Uses whatever path was stored last; AUTO and any unlisted Format value go to extension
        /// detection.
        /// </summary>
        public void LoadFromFile(Format format = Format.AUTO)
        {
            switch (format)
            {
                case Format.GLTF:
                    GLTFImporter();
                    return;
                case Format.GLB:
                    GLBImporter();
                    return;
                case Format.AUTO:
                default:
                    AutoFormat();
                    return;
            }
        }

        private void CustomImporter(string filepath, Format format = Format.AUTO)
        {
            LoadFromFile(filepath, format);
        }

        /// <summary>
        /// Searches the file's directory for a same-named file with a ".bin" extension. For
        /// example, "models/car.gltf" next to "models/car.bin" returns true. The extension match is
        /// case-sensitive, so ".BIN" does not count.
        /// </summary>
        private bool IsAsync() {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(_filepath));
            FileInfo[] info = dir.GetFiles();
            foreach (FileInfo f in info)
            {
                Debug.Log(f.Name + "/" + Path.GetFileNameWithoutExtension(_filepath));
                if (Path.GetFileNameWithoutExtension(f.FullName) ==  Path.GetFileNameWithoutExtension(_filepath))
                {
                    Debug.Log(f.Extension + "/" + ".bin");
                    if (f.Extension == ".bin")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void AutoFormat()
        {
            // ToLower makes ".GLB" and ".glb" equivalent. An unrecognized extension only logs, and
            // no importer runs.
            string extension = Path.GetExtension(_filepath).ToLower();
            if (extension == ".glb") GLBImporter();
            else if (extension == ".gltf") GLTFImporter();
            else Debug.Log("Extension '" + extension + "' not recognized in " + _filepath);
        }

        private void GLTFImporter()
        {
            GLTFType type = GLTFType.GLTF;
            if (IsAsync())
            {
                type = GLTFType.GLTFAsync;
                // The type is switched to its async variant so the importer's Import dispatches to
                // ImportGLTFAsync.
                ImporterAsync(type);
            }
            else
            {
                Importer(type);
            }
        }

        private void GLBImporter()
        {
            GLTFType type = GLTFType.GLB;
            if (IsAsync())
            {
                type = GLTFType.GLBAsync;
                // As with glTF, a sibling .bin selects the GLBAsync path in the importer's
                // dispatch.
                ImporterAsync(type);
            }
            else
            {
                Importer(type);
            }
        }

        private void ImporterAsync(GLTFType type)
        {
            GLTFAsyncImporter gLTFAsyncImporter = new GLTFAsyncImporter(this, _owner, _filepath, _importSettings, type);
            gLTFAsyncImporter.Import(type);
        }

        /// <summary>
        /// A new importer is built for each call and runs immediately. No reference to it is kept
        /// here.
        /// </summary>
        private void Importer(GLTFType type)
        {
            GLTFDirectImport gLTFImporter = new GLTFDirectImport(this, _owner, _filepath, _importSettings, type);
            gLTFImporter.Import(type);
        }
    }
}
