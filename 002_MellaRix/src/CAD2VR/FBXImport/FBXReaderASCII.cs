/*
 * Parses a text FBX document, held wholly in memory, into the same Node tree that the binary
 * reader produces. Read loads the stream into _text and takes a first version from the header
 * comment. It then calls ReadNode for each top-level node. ReadNode reads a name, a colon, a
 * comma-separated value list and an optional braced block of children, recursing for each child.
 * All helpers share the cursor _pos and leave it on the first character they did not consume.
 * Syntax errors throw InvalidDataException with the 1-based line of the cursor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CAD2VR.FBXError;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// Reads text FBX files ("Name: value, value, ... { children }", ";" comments). Arrays written
    /// as "*N { a: ... }" become one array property (long[] for integers, double[] otherwise);
    /// plain value lists (FBX 6) stay one property per value. Returns null for binary files.
    /// </summary>
    public class FBXReaderASCII
    {
        private readonly Stream _stream;
        private readonly ErrorLevel _errorLevel;
        /// <summary>
        /// The whole file as one string, and the cursor into it. Every parsing method reads and
        /// moves _pos, so they run only after Read has filled _text.
        /// </summary>
        private string _text;
        private int _pos;

        public FBXReaderASCII(Stream stream, ErrorLevel errorLevel = ErrorLevel.Checked)
        {
            _stream = stream ?? throw new ArgumentNullException(nameof(stream));
            _errorLevel = errorLevel;
        }

        /// <summary>The document, or null when the stream holds a binary FBX or no FBX nodes.</summary>
        public FBXData Read()
        {
            // A binary stream is left to FbxBinaryReader. IsBinary restores the stream position,
            // so the caller can pass the same stream to that reader.
            if (FbxBinaryReader.IsBinary(_stream))
                return null;
            // The last argument leaves the caller's stream open. Encoding detection from a
            // byte-order mark is on, with UTF-8 used otherwise.
            using (var reader = new StreamReader(_stream, Encoding.UTF8, true, 1 << 16, true))
                _text = reader.ReadToEnd();
            _pos = 0;

            // The version from the leading comment is only a first guess; a
            // FBXHeaderExtension/FBXVersion node found below replaces it.
            var data = new FBXData { Version = ReadVersionComment() };
            while (true)
            {
                SkipSpace();
                if (_pos >= _text.Length)
                    break;
                // A stray closing brace at top level throws only at Strict level. Otherwise it is
                // stepped over, so the rest of the file still loads.
                if (_text[_pos] == '}')
                {
                    if (_errorLevel == ErrorLevel.Strict)
                        throw Error("Unexpected '}'");
                    _pos++;
                    continue;
                }
                data.Nodes.Add(ReadNode());
            }

            if (data.Nodes.Count == 0)
                return null;
            // ReadValue returns the number as a long, and Convert.ToInt32 turns it into the enum
            // value, e.g. 7300 for FBX 7.3.
            var version = data.Nodes.Find(n => n.Name == "FBXHeaderExtension")?["FBXVersion"];
            if (version != null && version.Properties.Count > 0)
                data.Version = (FbxVersion)Convert.ToInt32(version.Properties[0]);
            return data;
        }

        /// <summary>"; FBX 7.4.0 project file" gives 7400; default 7.4.</summary>
        private FbxVersion ReadVersionComment()
        {
            // Only a match in the first 200 characters counts. Example: "; FBX 7.4.0 project file"
            // gives the 10 characters "7.4.0 proj", which split into 7, 4, 0 and proj, and 7*1000
            // + 4*100 = 7400.
            var index = _text.IndexOf("FBX ", StringComparison.Ordinal);
            if (index >= 0 && index < 200)
            {
                var parts = _text.Substring(index + 4, Math.Min(10, _text.Length - index - 4)).Split('.', ' ');
                if (parts.Length > 1 && int.TryParse(parts[0], out var major) && int.TryParse(parts[1], out var minor))
                    return (FbxVersion)(major * 1000 + minor * 100);
            }
            return FbxVersion.v7_4;
        }

        private Node ReadNode()
        {
            var node = new Node { Name = ReadIdentifier() };
            SkipSpace();
            if (Peek() != ':')
                throw Error($"':' expected after \"{node.Name}\"");
            _pos++;

            // Values, separated by commas (a list may go on over several lines after a comma).
            SkipInlineSpace();
            // A line end or ';' right after the colon means the node has no values. A '{' or '}'
            // means it has only children or it closes its parent.
            if (!AtLineEnd() && Peek() != '{' && Peek() != '}')
            {
                while (true)
                {
                    // SkipSpace here, unlike SkipInlineSpace below, lets a list continue on the
                    // next line after a comma. A value list ends at the first line end that does
                    // not follow a comma.
                    SkipSpace();
                    if (Peek() == '*')
                    {
                        node.Properties.Add(ReadArray());
                    }
                    else
                    {
                        node.Properties.Add(ReadValue());
                    }
                    SkipInlineSpace();
                    if (Peek() != ',')
                        break;
                    _pos++;
                }
            }

            // After the values, a '{' on this or a later line opens the child block. Anything else
            // is the next sibling or the parent's '}', and is left for the caller.
            SkipSpace();
            if (Peek() == '{')
            {
                _pos++;
                while (true)
                {
                    SkipSpace();
                    // Reaching the end of the text inside a block throws instead of returning a
                    // partial tree.
                    if (_pos >= _text.Length)
                        throw Error($"Missing '}}' of \"{node.Name}\"");
                    if (Peek() == '}')
                    {
                        _pos++;
                        break;
                    }
                    node.Nodes.Add(ReadNode());
                }
            }
            return node;
        }

        /// <summary>"*N { a: v, v, ... }" as a typed array.</summary>
        private Array ReadArray()
        {
            _pos++; // '*'
            // The declared length is read and ignored; the array's size is the number of values
            // actually found before '}'.
            ReadToken();
            SkipSpace();
            if (Peek() != '{')
                throw Error("'{' expected after array length");
            _pos++;
            SkipSpace();
            var values = new List<string>();
            if (Peek() != '}')
            {
                ReadIdentifier(); // "a"
                SkipSpace();
                // The colon after "a" is optional, and so are the commas between values, so values
                // separated only by whitespace also parse.
                if (Peek() == ':')
                    _pos++;
                while (true)
                {
                    SkipSpace();
                    if (Peek() == '}')
                        break;
                    values.Add(ReadToken());
                    SkipSpace();
                    if (Peek() == ',')
                        _pos++;
                }
            }
            _pos++; // '}'

            // All-integer arrays become long[], and any other array becomes double[]. An empty
            // array passes TrueForAll and becomes an empty long[]. A token that is not a number
            // makes double.Parse throw a FormatException.
            var integers = values.TrueForAll(v => long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out _));
            if (integers)
                return values.ConvertAll(v => long.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return values.ConvertAll(ParseDouble).ToArray();
        }

        /// <summary>A quoted string, a number (long or double) or a bare word (as string).</summary>
        private object ReadValue()
        {
            if (Peek() == '"')
            {
                // A string ends at the next quote, and the only escape undone is &quot;, so a name
                // like "Model::Cube" keeps its colons.
                var end = _text.IndexOf('"', _pos + 1);
                if (end < 0)
                    throw Error("Unterminated string");
                var value = _text.Substring(_pos + 1, end - _pos - 1);
                _pos = end + 1;
                return value.Replace("&quot;", "\"");
            }

            // An empty slot, as in "a, , b", or a comma followed by a line end yields an empty
            // string, so later properties keep their positions.
            if (Peek() == ',' || AtLineEnd())
                return "";
            var token = ReadToken();
            // Integers are tried first so that ids stay exact as long. "1.5e3" falls through to
            // the double 1500, and other words stay strings.
            if (long.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer))
                return integer;
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out var real))
                return real;
            return token;
        }

        private static double ParseDouble(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private string ReadIdentifier()
        {
            var start = _pos;
            while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_' || _text[_pos] == '|' || _text[_pos] == '-' || _text[_pos] == '.'))
                _pos++;
            // An empty name throws; this is how a line that does not start with a node name is
            // reported.
            if (start == _pos)
                throw Error("Node name expected");
            return _text.Substring(start, _pos - start);
        }

        private string ReadToken()
        {
            var start = _pos;
            // A token stops at whitespace, a comma, a brace or ';', so "1,2" yields 1. At the end
            // of the text the token is empty and throws, which also catches an array left
            // unclosed.
            while (_pos < _text.Length && !char.IsWhiteSpace(_text[_pos]) && _text[_pos] != ',' && _text[_pos] != '{' && _text[_pos] != '}' && _text[_pos] != ';')
                _pos++;
            if (start == _pos)
                throw Error("Value expected");
            return _text.Substring(start, _pos - start);
        }

        /// <summary>
        /// Returns '\0' past the end, so callers can compare characters without bounds checks.
        /// </summary>
        private char Peek() => _pos < _text.Length ? _text[_pos] : '\0';

        /// <summary>
        /// ';' counts as a line end because the rest of the line is a comment.
        /// </summary>
        private bool AtLineEnd() => _pos >= _text.Length || _text[_pos] == '\n' || _text[_pos] == '\r' || _text[_pos] == ';';

        /// <summary>Skips spaces, tabs, line ends and ";" comments.</summary>
        private void SkipSpace()
        {
            while (_pos < _text.Length)
            {
                if (char.IsWhiteSpace(_text[_pos]))
                    _pos++;
                else if (_text[_pos] == ';')
                    SkipComment();
                else
                    break;
            }
        }

        private void SkipInlineSpace()
        {
            while (_pos < _text.Length && (_text[_pos] == ' ' || _text[_pos] == '\t'))
                _pos++;
        }

        private void SkipComment()
        {
            // Stops on the '\n', which the calling SkipSpace then consumes.
            while (_pos < _text.Length && _text[_pos] != '\n')
                _pos++;
        }

        private Exception Error(string message)
        {
            // Counts the newlines before the cursor to get a 1-based line number. The exception is
            // returned rather than thrown, so callers write throw Error(...).
            var line = 1;
            for (var i = 0; i < _pos && i < _text.Length; i++)
            {
                if (_text[i] == '\n')
                    line++;
            }
            return new InvalidDataException($"FBX text, line {line}: {message}");
        }
    }
}
