using System.IO;
using System.Text;

namespace CAD2VR
{
    /// <summary>
    /// Reads a text file in blocks and hands it out as words and lines, for the line-based
    /// readers (OBJ, MTL, VRML). <see cref="Position"/> and <see cref="Length"/> give the progress.
    /// </summary>
    public class CharWordReader
    {
        private readonly StreamReader _reader;
        private readonly char[] _buffer;
        private readonly StringBuilder _word = new StringBuilder(256);
        private int _bufferLength;
        private int _bufferPosition;

        /// <summary>True once the last character has been consumed.</summary>
        public bool endReached;

        /// <summary>The current (not yet consumed) character.</summary>
        public char currentChar;

        public CharWordReader(StreamReader reader, int bufferSize = 1 << 16)
        {
            _reader = reader;
            _buffer = new char[bufferSize];
            Length = reader.BaseStream.CanSeek ? reader.BaseStream.Length : 0;
            MoveNext();
        }

        /// <summary>Characters consumed so far.</summary>
        public long Position { get; private set; }

        /// <summary>Length of the underlying stream in bytes (0 when unknown).</summary>
        public long Length { get; }

        /// <summary>Read share of the file, 0 to 1.</summary>
        public float Progress => Length > 0 ? System.Math.Min(1f, (float)Position / Length) : 0f;

        /// <summary>Advances to the next character.</summary>
        public void MoveNext()
        {
            if (_bufferPosition >= _bufferLength)
            {
                _bufferLength = _reader.Read(_buffer, 0, _buffer.Length);
                _bufferPosition = 0;
                if (_bufferLength <= 0)
                {
                    endReached = true;
                    currentChar = '\0';
                    return;
                }
            }
            currentChar = _buffer[_bufferPosition++];
            Position++;
        }

        /// <summary>Skips spaces, tabs and line ends.</summary>
        public void SkipWhitespaces()
        {
            while (!endReached && char.IsWhiteSpace(currentChar))
                MoveNext();
        }

        /// <summary>Reads the rest of the line (without its end) as the current word.</summary>
        public void ReadUntilNewLine()
        {
            _word.Clear();
            while (!endReached && currentChar != '\n')
            {
                _word.Append(currentChar);
                MoveNext();
            }
            if (!endReached)
                MoveNext();
        }

        /// <summary>The current word trimmed, with tabs and runs of spaces made single spaces.</summary>
        public string GetMinString()
        {
            var result = new StringBuilder(_word.Length);
            var space = false;
            for (var i = 0; i < _word.Length; i++)
            {
                var c = _word[i];
                if (char.IsWhiteSpace(c))
                {
                    space = result.Length > 0;
                    continue;
                }
                if (space)
                    result.Append(' ');
                result.Append(c);
                space = false;
            }
            return result.ToString();
        }
    }
}
