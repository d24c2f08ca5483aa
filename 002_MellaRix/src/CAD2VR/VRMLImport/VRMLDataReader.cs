/*
 * Turns VRML text into a tree of VRMLNode objects under a given root, reading line by line, and
 * returns how many Shape nodes it met. ReadNewLine keeps a one-line lookahead in _nextLine, which
 * ReadNode, ReadField and the special readers check to decide whether a list or node ends before
 * they consume more. ReadNode recurses once per opened node. A line whose first word names a
 * VRMLNodeType becomes a child node. Other lines become properties through SplitName, GetProperty,
 * ReadField and CreateFiels, and '#' comment lines become name:value properties through
 * ReadHashtagLine and ParseMatName. The public StartImportProcess must be called first so that the
 * loader and buffer are set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using System.Globalization;

namespace CAD2VR.VRMLImport
{
    public class VRMLDataReader
    {
        /// <summary>
        /// Receives buffer progress updates and holds the DescriptionNode map that DEF names are
        /// registered in.
        /// </summary>
        VRMLLoader _loader;
        CharWordReader _buffer;
        VRMLNode _data;
        /// <summary>
        /// Counts the Shape nodes created. It is shared by every recursion level of ReadNode and
        /// reset only in the public StartImportProcess.
        /// </summary>
        int _nodeCount;
        /// <summary>
        /// Set once ReadNewLine reaches the end of the buffer; it ends every ReadNode loop and the
        /// description reader's loop.
        /// </summary>
        bool _readingFinish;
        /// <summary>
        /// Lookahead pair: _currentLine is the line just returned and _nextLine the one after it.
        /// Both start empty, which makes the first ReadNewLine call read twice.
        /// </summary>
        string _nextLine = "";
        string _currentLine = "";
        /// <summary>
        /// Node types whose values are taken from their own header line by ReadSpecialProperty
        /// instead of from the lines that follow.
        /// </summary>
        List<VRMLNodeType> _specialType = new List<VRMLNodeType>() { VRMLNodeType.texture, VRMLNodeType.description };
        public int StartImportProcess(VRMLLoader loader, CharWordReader buffer, VRMLNode data)
        {
            _loader = loader;
            _buffer = buffer;
            _data = data;
            _nodeCount = 0;
            return StartImportProcess();
        }
        string ReadNewLine(CharWordReader buffer)
        {
            _loader.UpdateBufferProgress(buffer);
            buffer.SkipWhitespaces();
            if (buffer.endReached)
            {
                _readingFinish = true;
                return "";
            }
            buffer.ReadUntilNewLine();

            _currentLine = _nextLine;
            _nextLine = buffer.GetMinString();
            if (_currentLine == "")
            {
                _currentLine = ReadNewLine(buffer);
            }

            return _currentLine;
        }

        int StartImportProcess()
        {
            _readingFinish = false;
            // This priming read fills the lookahead and consumes the first line of the input, so
            // ReadNode starts on the second line.
            ReadNewLine(_buffer);
            return ReadNode(_data);
        }
        /// <summary>
        /// Reads the children of parent until a '}', '},' or ']' line or the end of input,
        /// recursing into each new node. The closing line is consumed, so the caller continues
        /// after it.
        /// </summary>
        int ReadNode(VRMLNode parent)
        {
            while (!_readingFinish)
            {
                string readLine = ReadNewLine(_buffer);
                // An opening bracket on its own line is skipped, so the line after it is handled
                // as content.
                if (readLine == "{" || readLine == "[")
                {
                    readLine = ReadNewLine(_buffer);
                }

                if (readLine == "}" || readLine == "}," || readLine == "]")
                {
                    break;
                }
                if (IsNode(readLine))
                {
                    VRMLNode node = CreateNode(readLine, parent);
                    if (node.Type == VRMLNodeType.Shape)
                    {
                        _nodeCount++;
                    }
                    // Description nodes have already read their text, and USE nodes refer to an
                    // existing DEF, so neither gets a body read.
                    if (node.Type != VRMLNodeType.description && node.UseType != VRMLUseType.USE)
                    {
                        // A comment line right after a node header is parsed onto parent, not onto
                        // the new node.
                        if (_nextLine.StartsWith("#"))
                        {
                            string line = ReadNewLine(_buffer);
                            CreateHashtagPropertys(parent, line);
                        }
                        // A '}' right after the header is consumed and ends this level without
                        // recursing into the new node.
                        if (_nextLine == "}")
                        {
                            ReadNewLine(_buffer);
                            break;
                        }

                        ReadNode(node);
                    }
                }
                else
                {
                    // A '#' line is parsed into name:value pairs on parent and is then still
                    // passed to CreateProperty.
                    if (readLine.StartsWith("#"))
                    {
                        CreateHashtagPropertys(parent, readLine);
                        if (_nextLine == "}")
                        {
                            ReadNewLine(_buffer);
                            break;
                        }
                    }
                    CreateProperty(readLine, parent);
                }
            }
            // Because the counter is shared, the outermost call returns the total for the whole
            // input.
            return _nodeCount;
        }

        void CreateHashtagPropertys(VRMLNode parent, string hashtagLine)
        {
            List<string> readHashtagLine = ReadHashtagLine(hashtagLine);
            foreach (string line in readHashtagLine)
            {
                ParseMatName(parent, line);
            }
        }
        void CreateProperty(string element, VRMLNode parent)
        {
            List<VRMLNodeProperty> getPropertys = GetPropertys(element);
            if (getPropertys.Count > 0)
            {
                foreach (var item in getPropertys)
                {
                    parent.Propertys.Add(item);
                }
            }
        }
        /// <summary>
        /// Returns zero or one property: none for a blank line or for a first word that is not a
        /// property name.
        /// </summary>
        List<VRMLNodeProperty> GetPropertys(string element)
        {
            List<VRMLNodeProperty> propertys = new List<VRMLNodeProperty>();
            if (element == "" || element == " ")
            {
                return propertys;
            }

            VRMLNodeProperty prop = ReadProperty(element);
            if (prop != null)
            {
                propertys.Add(prop);
            }
            return propertys;
        }

        /// <summary>
        /// Exact, case-sensitive match against the VRMLPropType member names.
        /// </summary>
        bool IsProperty(string property)
        {
            string[] VRMLPropertyTypes = Enum.GetNames(typeof(VRMLPropType));
            for (int i = 0; i < VRMLPropertyTypes.Length; i++)
            {
                if (property == VRMLPropertyTypes[i])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Only the text before the first space is compared with the VRMLNodeType names, so "Shape
        /// {" counts as a node but "Shape,{" does not.
        /// </summary>
        bool IsNode(string property)
        {
            string prop;
            if (property.Contains(" "))
            {
                prop = property.Split(' ')[0];
            }
            else
            {
                prop = property;
            }

            string[] VRMLNodeTypes = Enum.GetNames(typeof(VRMLNodeType));
            for (int i = 0; i < VRMLNodeTypes.Length; i++)
            {
                if (prop == VRMLNodeTypes[i] )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Stores the values after a property name and, for a list, keeps reading lines until the
        /// list closes. Example: "point [" arrives as field "[,", which opens a list and holds
        /// nothing else, so it becomes "". Then "0 0 0," and "1 0 0" each add one float array, and
        /// the "]" on the next line is consumed.
        /// </summary>
        void ReadField(VRMLNodeProperty property, string field)
        {
            bool bList = false;
            if (field == "")
            {
                // The values may start on the next line. That line is consumed, and it counts as a
                // list unless it also holds the closing ']'.
                if (_nextLine == "[" || _nextLine.Contains("["))
                {
                    field = ReadNewLine(_buffer);
                    bList = !field.Contains("]");
                }
            }
            else if (field.Contains("[") && !field.Contains("]"))
            {
                bList = true;
                // A field holding only the bracket and the joining commas carries no values.
                if (field.Replace("[", "").Replace(",", "") == "")
                {
                    field = "";
                }
            }
            if (field != "")
            {
                CreateFiels(property, field);
            }

            // A '}' is left unread so that ReadNode sees it as the end of the node.
            if (_nextLine == "}")
            {
                return;
            }
            if (!bList)
            {
                return;
            }
            // Consuming the ']' here keeps ReadNode from taking it as the end of the enclosing
            // node.
            if (_nextLine == "]")
            {
                ReadNewLine(_buffer);
                return;
            }
            while (true)
            {
                string readLine = ReadNewLine(_buffer);
                CreateFiels(property, readLine);

                // The list ends when the next line closes the node or when the line just read
                // contains ']'; a ']' alone on the next line is consumed first.
                if (_nextLine == "}" || readLine == "]")
                {
                    break;
                }
                if (!readLine.Contains("]"))
                {
                    if (_nextLine == "]")
                    {
                        ReadNewLine(_buffer);
                        break;
                    }
                    continue;
                }
                break;
            }
        }
        /// <summary>
        /// Sorts one value string into PropName or PropData. A quoted string is kept with its
        /// quotes, a run of numbers becomes one float array, and anything else is kept as text with
        /// '*' turned into spaces. Example: "0.8,0.8,0.8," becomes one array of three floats.
        /// </summary>
        void CreateFiels(VRMLNodeProperty property, string field)
        {
            field = field.Replace("[", "").Replace("]", "").Replace("{", "").Replace("}", "");
            if (field == "" || field == " ")
            {
                return;
            }
            if (field.StartsWith("\"") && field.EndsWith("\""))
            {
                field = field.Replace(",", " ");
                property.PropName.Add(field);
                return;
            }
            float[] floatArray;
            if (IsFloatArray(field, out floatArray))
            {
                property.PropData.Add(floatArray);
                return;
            }

            field = field.Replace(",", "");

            if (float.TryParse(field, out float prData))
            {
                property.PropData.Add(new float[] { prData });
                return;
            }

            field = field.Replace("*", " ");
            property.PropName.Add(field);
        }
        /// <summary>
        /// Parses each non-blank token under the invariant culture, reading commas as decimal
        /// points. A token that fails is logged and added as 0, so the result has one entry per
        /// non-blank token.
        /// </summary>
        List<float> ParsStringToFloat(string[] s)
        {
            List<float> floatSet = new List<float>();
            foreach (string str in s)
            {
                if (!string.IsNullOrWhiteSpace(str))
                {
                    float value = 0;
                    try
                    {
                        // Ersetze Komma durch Punkt, falls notwendig
                        value = float.Parse(str.Replace(",", "."), CultureInfo.InvariantCulture);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError($"Error parsing float from '{str}': {ex.Message}");
                    }
                    floatSet.Add(value);
                }
            }

            return floatSet;
        }

        VRMLNodeProperty ReadProperty(string element)
        {
            string[] property = SplitName(element);
            if (property == null)
            {
                return null;
            }
            return GetProperty(property);
        }

        /// <summary>
        /// Returns null unless the first word is a VRMLPropType name; a bare number is only logged,
        /// and other words are logged as errors. Example: "diffuseColor 0.8 0.8 0.8" gives the name
        /// diffuseColor and the field "0.8,0.8,0.8,". The trailing comma later becomes an empty
        /// token that IsFloatArray skips.
        /// </summary>
        VRMLNodeProperty GetProperty(string[] property)
        {
            VRMLPropType type = VRMLPropType.None;
            VRMLNodeProperty prop = new VRMLNodeProperty();
            if (IsProperty(property[0]))
            {
                type = (VRMLPropType)Enum.Parse(typeof(VRMLPropType), property[0]);
                string field = "";
                for (int i = 1; i < property.Length; i++)
                {
                    field += property[i] + ",";
                }
                prop.Name = property[0];
                prop.Type = type;
                ReadField(prop, field);
            }
            else if (IsCoord(property[0]))
            {
                Debug.Log("IsCoord = " + property[0]);
            }
            else
            {
                Debug.LogError("Property = " + property[0]);
            }

            if (type == VRMLPropType.None)
            {
                return null;
            }
            return prop;
        }
        bool IsCoord(string s)
        {
            return float.TryParse(s, out var _);
        }
        /// <summary>
        /// Adds a child of parent whose type comes from the first word; IsNode has already matched
        /// that word, so Enum.Parse finds it. With three or more words the third becomes the node's
        /// name and the second decides its kind: 'DEF' registers the node in the loader's map, and
        /// any other word marks it USE. Example: "Transform DEF Part1 {" gives a DEF node named
        /// Part1, while "Shape {" has two words and no name.
        /// </summary>
        VRMLNode CreateNode(string element, VRMLNode parent)
        {

            string[] elArray = SplitName(element);
            VRMLNode node = new VRMLNode();
            if (elArray.Length != 0)
            {
                string name = elArray[0];
                VRMLNodeType nodeType = (VRMLNodeType)Enum.Parse(typeof(VRMLNodeType), name);

                node.Type = nodeType;
                node.Name = name;
                node.Description = "";
                node.UseType = VRMLUseType.None;

                if (IsTypeSpecial(nodeType))
                {
                    ReadSpecialProperty(node);
                }
                else
                {
                    if (elArray.Length > 2)
                    {
                        node.Description = elArray[2];
                        if (elArray[1] == "DEF")
                        {
                            node.UseType = VRMLUseType.DEF;

                            // A repeated DEF name is logged, and the later node replaces the
                            // earlier one.
                            if (_loader.DescriptionNode.ContainsKey(node.Description))
                            {
                                Debug.LogError(" node.UseType ! = DEF");
                            }
                            _loader.DescriptionNode[node.Description] = node;
                        }
                        else
                        {
                            node.UseType = VRMLUseType.USE;
                        }
                    }
                }
                parent.Nodes.Add(node);
                return node;
            }
            return null;
        }
        bool IsTypeSpecial(VRMLNodeType type)
        {
            return _specialType.Contains(type);
        }
        void ReadSpecialProperty(VRMLNode node)
        {
            if (node.Type == VRMLNodeType.texture)
            {
                ReadTextureProperty(node);
            }
            else if (node.Type == VRMLNodeType.description)
            {
                ReadDescriptionProperty(node);
            }
        }
        /// <summary>
        /// Reads the text from the header line. Example: 'description "Bolt M8 long"' gives the
        /// Description Bolt M8 long, built from at most the three words after the keyword with
        /// quotes and parentheses removed. The stored property text joins the words without spaces,
        /// as "BoltM8long" with its quotes. If the line does not end in a quote, later lines are
        /// appended and consumed until one ends in a quote or input ends.
        /// </summary>
        void ReadDescriptionProperty(VRMLNode node)
        {
            string[] elements = _currentLine.Split(' ');
            if (elements.Length == 0)
            {
                return;
            }
            // The special readers work on _currentLine, which still holds the header line that
            // ReadNode just read.
            if (elements[0] != node.Name)
            {
                return;
            }
            string line = "";
            string descr = "";
            for (int i = 0; i < elements.Length; i++)
            {
                if (elements[i] != node.Name)
                {
                    line += elements[i];
                    if (i == 1)
                    {
                        descr = elements[1];
                    }
                    if (i > 1 && i < 4)
                    {
                        descr += " " + elements[i];
                    }
                }
            }
            node.Description = descr.Replace("\"", "").Replace("(", "").Replace(")", "");

            if (!_currentLine.EndsWith("\""))
            {
                string readLine;
                do
                {
                    readLine = ReadNewLine(_buffer);
                    line += readLine;
                } while (!readLine.EndsWith("\"") && !_readingFinish);
            }
            VRMLNodeProperty prop = new VRMLNodeProperty
            {
                Name = node.Name
            };
            prop.PropName.Add(line);
            node.Propertys.Add(prop);
        }
        /// <summary>
        /// Adds a property named url for each 'url' word that is followed by a word containing a
        /// quote. Only that one word is kept, quotes included, so a URL with spaces is cut at its
        /// first space.
        /// </summary>
        void ReadTextureProperty(VRMLNode node)
        {
            string[] elements = _currentLine.Split(' ');
            if (elements.Length == 0)
            {
                return;
            }
            if (elements[0] != node.Name)
            {
                return;
            }
            for (int i = 0; i < elements.Length; i++)
            {
                if (elements[i] == "url")
                {
                    if (elements.Length > i + 1)
                    {
                        if (elements[i + 1].Contains("\""))
                        {
                            VRMLNodeProperty prop = new VRMLNodeProperty
                            {
                                Name = elements[i]
                            };
                            prop.PropName.Add(elements[i + 1]);
                            node.Propertys.Add(prop);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses "name:value" from a comment. Commas become spaces and points become commas before
        /// parsing, so a single value is read with the comma as its decimal separator.
        /// </summary>
        void ParseMatName(VRMLNode node, string line)
        {
            line = line.Replace(",", " ").Replace(".", ",");
            string[] pr = line.Split(':');
            // A value that contains a second colon splits into more than two parts and is dropped.
            if (pr.Length == 2)
            {
                string propName = pr[0].Trim();
                string propValue = pr[1].Trim();

                VRMLNodeProperty prop = new VRMLNodeProperty
                {
                    Name = propName
                };
                // Prüfen, ob propValue ein String in Anführungszeichen ist
                if (propValue.StartsWith("\"") && propValue.EndsWith("\""))
                {
                    prop.PropName.Add(propValue);
                }
                else
                {
                    // Versuch, propValue als float oder float-Array zu interpretieren
                    if (float.TryParse(propValue.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out float propFloat))
                    {
                        prop.PropData.Add(new float[] { propFloat });
                    }
                    else
                    {
                        // Reached for a value that is neither quoted nor one number. IsFloatArray
                        // also accepts a value with no tokens, which adds an empty array.
                        if (IsFloatArray(propValue, out float[] floatArray))
                        {
                            prop.PropData.Add(floatArray);
                        }
                        else
                        {
                            prop.PropName.Add(propValue);
                        }
                    }
                }
                node.Propertys.Add(prop);
            }
        }
        /// <summary>
        /// Checks that every space-separated token parses, then converts them all. Example: "1.5,
        /// 2" becomes the tokens "1,5", "" and "2"; the empty token is skipped, and
        /// ParsStringToFloat turns "1,5" back into 1.5, giving [1.5, 2]. The check uses the current
        /// culture, while the conversion uses the invariant one. A value with no tokens returns
        /// true with an empty array.
        /// </summary>
        bool IsFloatArray(string value, out float[] floatArray)
        {
            value = value.Replace(",", " ").Replace(".", ",");
            string[] pr = value.Split(' ');
            floatArray = null;
            for (int i = 0; i < pr.Length; i++)
            {
                if (pr[i] == "" || pr[i] == " ")
                {
                    continue;
                }
                if (!float.TryParse(pr[i], out var _))
                {
                    return false;
                }
            }
            floatArray = ParsStringToFloat(pr).ToArray();
            return true;
        }


        /// <summary>
        /// Splits a comment line on commas and rejoins the pieces of a parenthesized group into one
        /// name:value entry. Example: "# a:1, color(0.1, 0.2, 0.3)" yields " a:1" and " color:0.1,
        /// 0.2, 0.3".
        /// </summary>
        List<string> ReadHashtagLine(string readLine)
        {
            readLine = readLine.Replace("#", "");
            string[] split = readLine.Split(',');
            List<string> stringList = new List<string>();
            string add = "";
            bool bFind = false;
            foreach (string s in split)
            {
                if (s.Contains("("))
                {
                    bFind = true;
                }
                // bFind stays true until a piece with ')' closes the group, so the text of a group
                // that never closes is not added.
                if (bFind)
                {
                    if (s.Contains(")"))
                    {
                        bFind = false;
                        string value = s.Replace(")", "");
                        add += value;
                        stringList.Add(add);
                        add = "";
                    }
                    else
                    {
                        string value = s;
                        if (value.Contains("("))
                        {
                            value = value.Replace("(", ":");
                        }
                        add += value + ",";
                    }
                }
                else
                {
                    stringList.Add(s);
                }
            }
            return stringList;
        }
        /// <summary>
        /// Returns null for an empty or single-space line. Otherwise it returns the line with
        /// commas removed, split on spaces; repeated spaces leave empty entries.
        /// </summary>
        string[] SplitName(string element)
        {
            string[] result = null;

            if (element == "" || element == " ")
            {
                return result;
            }
            element = element.Replace(",", "");
            if (element.Contains(" "))
            {
                result = element.Split(' ');
            }
            else
            {
                return new string[] { element };
            }
            return result;
        }

    }
}
