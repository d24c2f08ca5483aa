/*
 * Parses a binary FBX stream into the Node tree that the text reader also builds. Read checks the
 * header and reads the version, which decides whether record offsets are 4 or 8 bytes. It then
 * reads top-level records until a null record. ReadNode reads one record's properties through
 * ReadProperty, recurses into nested records, and finally jumps to the record's end offset. The
 * stream must be seekable, because IsBinary and ReadNode set its Position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using CAD2VR.FBXError;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// Reads binary FBX files: the "Kaydara FBX Binary" header with the version, then node records
    /// (end offset, property count, property list length, name, typed properties, nested records,
    /// a null record). Arrays may be zlib-compressed. Versions 7.5 and later use 64-bit offsets.
    /// </summary>
    public class FbxBinaryReader
    {
        /// <summary>
        /// Twenty characters, without the terminating zero. Read takes that zero as the first of
        /// the three bytes that follow.
        /// </summary>
        public const string HeaderString = "Kaydara FBX Binary  ";
        private readonly Stream _stream;
        private readonly ErrorLevel _errorLevel;
        private BinaryReader _reader;
        /// <summary>
        /// Set from the version in Read and used by every ReadNode call. Record offsets and counts
        /// are 8 bytes from version 7500 on, and 4 bytes before.
        /// </summary>
        private bool _wideOffsets;

        public FbxBinaryReader(Stream stream, ErrorLevel errorLevel = ErrorLevel.Checked)
        {
            _stream = stream ?? throw new ArgumentNullException(nameof(stream));
            _errorLevel = errorLevel;
        }

        /// <summary>True when the stream starts with the binary FBX header (the position is kept).</summary>
        public static bool IsBinary(Stream stream)
        {
            var start = stream.Position;
            var bytes = new byte[HeaderString.Length];
            // Fewer than 20 bytes read gives false. The position is restored in both cases, so the
            // caller can read from the start.
            var read = stream.Read(bytes, 0, bytes.Length);
            stream.Position = start;
            return read == bytes.Length && Encoding.ASCII.GetString(bytes) == HeaderString;
        }

        /// <summary>The document, or null when the stream is no binary FBX.</summary>
        public FBXData Read()
        {
            if (!IsBinary(_stream))
                return null;
            // The last argument leaves the stream open for the caller.
            _reader = new BinaryReader(_stream, Encoding.UTF8, true);
            _reader.ReadBytes(HeaderString.Length);
            var magic = _reader.ReadBytes(3); // 0x00, 0x1A, 0x00
            // Only the first two of the three bytes are checked, and only at Checked level and
            // above.
            if (_errorLevel >= ErrorLevel.Checked && (magic[0] != 0 || magic[1] != 0x1A))
                throw new InvalidDataException("Invalid binary FBX header.");
            var version = _reader.ReadInt32();
            _wideOffsets = version >= 7500;

            var data = new FBXData { Version = (FbxVersion)version };
            // The top-level list ends with a null record, and anything after it in the stream is
            // not parsed.
            while (_stream.Position < _stream.Length)
            {
                var node = ReadNode();
                if (node == null)
                    break;
                data.Nodes.Add(node);
            }
            return data;
        }

        /// <summary>Reads one node record; null for the null record that ends a list.</summary>
        private Node ReadNode()
        {
            // The end offset is absolute in the file, not relative to the record: it is compared
            // with the stream length and later assigned to Position.
            var endOffset = _wideOffsets ? (long)_reader.ReadUInt64() : _reader.ReadUInt32();
            var numProperties = _wideOffsets ? (long)_reader.ReadUInt64() : _reader.ReadUInt32();
            var propertyListLength = _wideOffsets ? (long)_reader.ReadUInt64() : _reader.ReadUInt32();
            var nameLength = _reader.ReadByte();
            // The all-zero record (13 bytes, or 25 with wide offsets) closes a child list or the
            // top-level list.
            if (endOffset == 0 && numProperties == 0 && propertyListLength == 0 && nameLength == 0)
                return null;
            if (endOffset > _stream.Length)
                throw new InvalidDataException("FBX node record ends past the end of the file.");

            var node = new Node { Name = Encoding.ASCII.GetString(_reader.ReadBytes(nameLength)) };
            var propertiesEnd = _stream.Position + propertyListLength;
            for (long i = 0; i < numProperties; i++)
                node.Properties.Add(ReadProperty());
            // A wrong property list length throws at Strict level. Otherwise the position moves to
            // where the list should end, so nested records are still found.
            if (_stream.Position != propertiesEnd)
            {
                if (_errorLevel == ErrorLevel.Strict)
                    throw new InvalidDataException($"Property list of \"{node.Name}\" has the wrong length.");
                _stream.Position = propertiesEnd;
            }

            // A leaf record's end offset equals the position after its properties, so no children
            // are read. Otherwise children are read until the null record.
            while (_stream.Position < endOffset)
            {
                var child = ReadNode();
                if (child == null)
                    break;
                node.Nodes.Add(child);
            }
            // Jumping to endOffset steps over the null record and anything the loop did not read.
            _stream.Position = endOffset;
            return node;
        }

        private object ReadProperty()
        {
            var type = (char)_reader.ReadByte();
            switch (type)
            {
                case 'Y': return _reader.ReadInt16();
                case 'C': return (char)_reader.ReadByte();
                case 'I': return _reader.ReadInt32();
                case 'F': return _reader.ReadSingle();
                case 'D': return _reader.ReadDouble();
                case 'L': return _reader.ReadInt64();
                case 'S': return ReadString();
                // 'R' is raw bytes with an int32 length prefix. The lower-case codes are arrays,
                // read by ReadArray with their element size in bytes.
                case 'R': return _reader.ReadBytes(_reader.ReadInt32());
                case 'f': return ReadArray(4, r => r.ReadSingle());
                case 'd': return ReadArray(8, r => r.ReadDouble());
                case 'l': return ReadArray(8, r => r.ReadInt64());
                case 'i': return ReadArray(4, r => r.ReadInt32());
                case 'b': return ReadArray(1, r => r.ReadByte() != 0);
                case 'c': return ReadArray(1, r => r.ReadByte());
                default:
                    // The reported offset is that of the type byte just read.
                    throw new InvalidDataException($"Unknown FBX property type '{type}' at {_stream.Position - 1}.");
            }
        }

        /// <summary>Reads a string; "Name\0\x01Class" becomes "Class::Name" as in text files.</summary>
        private string ReadString()
        {
            var text = Encoding.UTF8.GetString(_reader.ReadBytes(_reader.ReadInt32()));
            var separator = text.IndexOf("\0\u0001", StringComparison.Ordinal);
            // Example: "Cube\0\x01Model" becomes "Model::Cube". Strings without the separator are
            // returned unchanged.
            return separator < 0 ? text : text.Substring(separator + 2) + "::" + text.Substring(0, separator);
        }

        private T[] ReadArray<T>(int elementSize, Func<BinaryReader, T> readElement)
        {
            var length = _reader.ReadInt32();
            var encoding = _reader.ReadInt32();
            // compressedLength is the stored byte count for both encodings, so the data is read in
            // full before decoding.
            var compressedLength = _reader.ReadInt32();
            var bytes = _reader.ReadBytes(compressedLength);
            // Encoding 1 means zlib data. The output buffer starts at the expected size, element
            // count times element size.
            if (encoding == 1)
            {
                using (var input = new ZLibStream(new MemoryStream(bytes), CompressionMode.Decompress))
                using (var output = new MemoryStream(length * elementSize))
                {
                    input.CopyTo(output);
                    bytes = output.ToArray();
                }
            }
            else if (encoding != 0)
            {
                throw new InvalidDataException("Unknown FBX array encoding " + encoding);
            }

            // The decoded bytes are read element by element. If they hold fewer than length
            // elements, the BinaryReader throws EndOfStreamException.
            var result = new T[length];
            using (var reader = new BinaryReader(new MemoryStream(bytes)))
            {
                for (var i = 0; i < length; i++)
                    result[i] = readElement(reader);
            }
            return result;
        }
    }
}
