using System;
using System.IO;
using CAD2VR.CADImport.Threaded;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Header;
using CAD2VR.DataModel.v2;
using CAD2VR.DataModel.v3;
using ProtoBuf;

namespace CAD2VR.ModelImport
{
    /// <summary>
    /// Reads an .xvr file on a worker thread, as <c>ModelExporter</c> writes it: the fixed-size
    /// <see cref="CCFileHeader"/>, then the protobuf scene. Scenes of file version 1 and 2 are
    /// brought up to the current model with the version converters; the scene is then merged into
    /// the factory.
    /// </summary>
    public class FileImportThread : RoutineThread
    {
        private readonly SceneFactory _factory;
        private readonly string _path;

        public FileImportThread(SceneFactory factory, string path)
        {
            _factory = factory;
            _path = path;
        }

        protected override void ThreadFunction()
        {
            InternalScene scene;
            using (var stream = File.OpenRead(_path))
            {
                var header = ReadHeader(stream);
                scene = ReadScene(stream, header.Version);
            }

            if (scene == null)
                throw new InvalidDataException($"The file \"{_path}\" holds no scene.");
            if (string.IsNullOrEmpty(scene.Filepath))
                scene.Filepath = _path;

            _factory.MergeScene(scene);
        }

        private static CCFileHeader ReadHeader(Stream stream)
        {
            var bytes = new byte[CCFileHeader.Size];
            var read = 0;
            while (read < bytes.Length)
            {
                var n = stream.Read(bytes, read, bytes.Length - read);
                if (n == 0)
                    throw new InvalidCCFileHeaderException("The file is shorter than its header.");
                read += n;
            }
            return new CCFileHeader(bytes);
        }

        /// <summary>Deserialises the scene of the given file version and converts it to the current one.</summary>
        private static InternalScene ReadScene(Stream stream, ushort version)
        {
            switch (version)
            {
                case 1:
                    var v1 = Serializer.Deserialize<CAD2VR.DataModel.v1.Data.InternalScene>(stream);
                    return VersionConverter2To3.Convert(VersionConverter1To2.Convert(v1));
                case 2:
                    return VersionConverter2To3.Convert(Serializer.Deserialize<CAD2VR.DataModel.v2.Data.InternalScene>(stream));
                default:
                    if (version != FileVersionInfo.CurrentVersion)
                        throw new NotSupportedException($"File version {version} is not supported (current version {FileVersionInfo.CurrentVersion}).");
                    return Serializer.Deserialize<InternalScene>(stream);
            }
        }
    }
}
