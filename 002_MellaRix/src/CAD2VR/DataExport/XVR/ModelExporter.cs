/*
 * Writes the scene from the data info to the path on RoutineThread's worker instead of the base
 * coroutine. The file holds a fixed-size header followed by the protobuf-serialized scene.
 * OnFinished reports success with the path or failure with the thrown exception.
 */
using System;
using System.Collections;
using System.IO;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Header;
using ProtoBuf;
using MellaRix;
using UnityEngine;

namespace CAD2VR.DataExport.XVR
{
    public class ModelExporter : DataExporter
    {
        public override void StartExport()
        {
            if (!_isInitialized)
            {
                throw new Exception("Exporter not initialized");
            }

            Start(_owner);
        }

        protected override void OnFinished()
        {
            if (ExceptionThrown == null)
            {
                ExportSuccessful(this, _path);
            }
            else
            {
                ExportFailed(this, ExceptionThrown);
            }
        }

        protected override void ThreadFunction()
        {
            // _dataInfo must be an ISceneReader whose scene is an InternalScene.
            var scene = (_dataInfo as ISceneReader).GetScene() as InternalScene;
            // Deleting first stops OpenOrCreate from leaving stale trailing bytes of a longer
            // earlier file.
            if (File.Exists(_path))
                File.Delete(_path);

            var fileHeader = new CCFileHeader();
            fileHeader.Signature = "CC";
            fileHeader.Version = FileVersionInfo.CurrentVersion;
            
            using (Stream stream = File.Open(_path, FileMode.OpenOrCreate))
            {
                // Exactly CCFileHeader.Size header bytes precede the serialized scene.
                stream.Write(fileHeader.GetBytes(), 0, CCFileHeader.Size);
                Serializer.Serialize(stream, scene);
            }
        }

        protected override IEnumerator EnumeratorFunction()
        {
            yield return null;
        }
    }
}
