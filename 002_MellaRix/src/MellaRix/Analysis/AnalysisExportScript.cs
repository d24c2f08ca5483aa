using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using MellaRix.Analytics.Report;
using MellaRix.Localization;
using MellaRix.Networking.NetworkFile;
using MellaRix.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using TMPro;
using UnityEngine;
using InternalComponent = CAD2VR.DataModel.Data.AssemblyTree.InternalComponent;

namespace MellaRix.Analysis
{
    /// <summary>
    /// Builds a semicolon-separated CSV listing components whose position, rotation, colour or
    /// visibility the user changed. The file is named after the open scene and written to the
    /// reports directory.
    /// </summary>
    public class AnalysisExportScript : MonoBehaviour
    {
        public InternalScene Scene;
        private bool _isOpen = false;

        private string _children;
        private string _csvFile;

        private string _fileName;
        private string _originalPosition;
        private string _originalRotation;
        private string _newPosition;
        private string _newRotation;
        private string _color;
        private string _showHide;

        private string _filePath;
        private List<string[]> _output = null;
        private FileStream _report;
        private Stack<InternalComponent> _internalChild = null;

        private void Start()
        {
            CreateDirectory();
        }

        public void StartReport()
        {
            CreateDirectory();
            // The scene is read and the file is written on a worker thread. The shared fields are
            // mutated there without locking, so concurrent StartReport calls would interfere with
            // each other.
            Thread thread = new Thread(() =>
            {
                SceneReader threadReader = DataManager.Instance.GetReader();
                CSVFile(threadReader);
                Scene = threadReader.Scene;
                FindChildren();
                CreateOrFindCSV(_csvFile);
                return;
            });
            thread.Start();

            // The coroutine polls each frame until the thread ends, so the warning page is opened
            // on the main thread.
            StartCoroutine(WaitForThreadFinished(thread, () =>
            {
                // _isOpen is set by CreateCSVFile when the existing report could not be opened,
                // for example because another program has it locked.
                if (_isOpen)
                {
                    foreach (MainMenu menu in MainMenuManager.Instance.GetPossibleMenus())
                    {
                        menu.Screen.OpenPage(LocalizationManager.Instance.Messages.H_DEFAULT_WARNING, LocalizationManager.Instance.Messages.ANALYSIS_IS_OPEN, PageStyle.Warning, false, null, null, ClosingFunctionType.Decline);
                    }
                }
            }));
        }

        /// <summary>
        /// Await a thread for finishing.
        /// </summary>
        private IEnumerator WaitForThreadFinished(Thread thread, Action callback)
        {
            while (thread.IsAlive)
            {
                yield return null;
            }
            callback();
        }

        /// <summary>
        /// Called the function to find children with the scene 
        /// </summary>
        private void FindChildren()
        {
            // The stack holds the path from the tree root to the current component;
            // FindChangesInComponent uses it to build the "A / B / C" name.
            _internalChild = new Stack<InternalComponent>();
            for (int i = 0; i < Scene.AssemblyTrees.Length; i++)
            {
                if (Scene.AssemblyTrees[i].Root != null)
                {
                    RecursiveFindChildren(Scene.AssemblyTrees[i].Root);
                }
            }
        }

        /// <summary>
        /// Called the function to find changes in a component and called itself if the component contain only one child 
        /// </summary>
        /// <param name="component"> The component wich containt children or not</param>
        private void RecursiveFindChildren(InternalComponent component)
        {
            _internalChild.Push(component);

            FindChangesInComponent(component, _internalChild);

            // When a component has a single child with the same name, the walk skips a level. That
            // child's own changes are never checked, and its children are pushed beneath the
            // parent alone.
            if (component.Children.Count == 1 && component.Children[0].Name == component.Name)
            {
                component = component.Children[0];
            }

            foreach (InternalComponent child in component.Children)
            {
                RecursiveFindChildren(child);
            }

            // Pops what this call pushed, so the stack depth always matches the recursion depth.
            _internalChild.Pop();
        }

        /// <summary>
        /// Creates the reports directory if it does not exist yet
        /// </summary>
        private void CreateDirectory()
        {
            _filePath = IOUtility.ReportsDirectory;
            if (!Directory.Exists(_filePath))
            {
                Directory.CreateDirectory(_filePath);
            }
        }

        private void CSVFile(SceneReader reader)
        {
            string scenePath = FileManager.Instance.GetFileData.Path;
            string fileName = Path.GetFileName(scenePath);
            // The header takes four rows: file path, creation time, a blank row and the column
            // titles. Changed components are appended after these.
            _output = new List<string[]>();
            DateTime dateCreated = DateTime.Now;

            _output.Add(new string[] { " File Name : ", scenePath });
            _output.Add(new string[] { " Report created : ", dateCreated.ToString() });
            _output.Add(new string[] { "" });
            _output.Add(new string[] { "Element Name", "Original Position (mm)", "Original Rotation ", "New Position (mm)", "New Rotation ", "Color ", "Visible" });

            CreateCSVFile(_filePath, fileName);
        }

        /// <summary>
        /// Called the function to add to the report the components containing changes 
        /// </summary>
        /// <param name="component"> The component to look to the changes</param>
        /// <param name="internalChild"> Containt the component Stack to create the name of the file </param>
        private void FindChangesInComponent(InternalComponent component, Stack<InternalComponent> internalChild)
        {
            //Set value 
            Vector3 itemOriginalPosition = new Vector3();
            Vector3 itemOriginalScale = new Vector3();
            Quaternion itemOriginalRotation = new Quaternion();

            Vector3 itemPosition = new Vector3();
            Vector3 itemScale = new Vector3();
            Quaternion itemRotation = new Quaternion();

            bool colorChanges;
            Color itemColor = Color.white;
            bool showHide;
            bool transformacion = false;

            if (component.UserChanges != null)
            {
                if (component.UserChanges.Transformation != null)
                {
                    // Only position and rotation count as a change; scale is read but never
                    // compared.
                    transformacion = GetTransformation(component, ref itemOriginalPosition, ref itemOriginalScale, ref itemOriginalRotation, ref itemPosition, ref itemScale, ref itemRotation);
                }
                if (component.UserChanges.CustomColor != null)
                {
                    colorChanges = true;
                    int R = component.UserChanges.CustomColor.RGBA[0];
                    int G = component.UserChanges.CustomColor.RGBA[1];
                    int B = component.UserChanges.CustomColor.RGBA[2];
                    int A = component.UserChanges.CustomColor.RGBA[3];
                    // The RGBA components are passed raw to Color. WriteAnalysisLine then compares
                    // them against 255, so it expects a 0–255 range, not Unity's 0–1.
                    itemColor = new Color(R, G, B, A);
                }
                else
                {
                    colorChanges = false;
                }
                if (!component.UserChanges.Enabled)
                {
                    showHide = true;
                }
                else
                {
                    showHide = false;
                }

                if (showHide || transformacion || colorChanges)
                {
                    string name = "";
                    // Stack.ToArray returns the top first. Reading from the end gives root-to-leaf
                    // order, e.g. [Bolt, Sub, Root] becomes "Root / Sub / Bolt".
                    InternalComponent[] stackInvert = internalChild.ToArray();
                    for (int i = 0; i < stackInvert.Length; i++)
                    {
                        if (i == stackInvert.Length - 1)
                        {
                            name += stackInvert[stackInvert.Length - 1 - i].Name;
                        }
                        else
                        {
                            name += stackInvert[stackInvert.Length - 1 - i].Name + " / ";
                        }
                    }

                    WriteAnalysisLine(name, transformacion, itemOriginalPosition, itemOriginalRotation, itemPosition, itemRotation, colorChanges, itemColor, showHide);
                }
            }
        }


        /// <summary>
        /// Check if the transformation has been changed comparing the orignial position, scale, rotation to the new one
        /// </summary>
        /// <param name="component"> Contain transformation, original transformation </param>
        /// <param name="originalPosition"> Contain the original position</param>
        /// <param name="originalScale"> Contain the original scale</param>
        /// <param name="originalRotation"> Contain the original rotation</param>
        /// <param name="position"> The position</param>
        /// <param name="scale"> The scale</param>
        /// <param name="rotation"> The rotation</param>
        /// <returns> bool(transform) which type of change has been done(position/rotation)</returns>
        private bool GetTransformation(InternalComponent component, ref Vector3 originalPosition, ref Vector3 originalScale, ref Quaternion originalRotation, ref Vector3 position, ref Vector3 scale, ref Quaternion rotation)
        {
            bool transform = false;
            bool posChange = false;
            bool rotationChange = false;

            float[] positionValue = component.UserChanges.Transformation.Position.Values;
            // The new position is multiplied by 1000 to fill the "(mm)" column. For example, 0.25
            // becomes 250.
            position = new Vector3(positionValue[0], positionValue[1], positionValue[2]) * 1000;

            float[] rotationValue = component.UserChanges.Transformation.Rotation.Values;
            rotation = new Quaternion(rotationValue[0], rotationValue[1], rotationValue[2], rotationValue[3]);

            float[] scaleValue = component.UserChanges.Transformation.Scale.Values;
            scale = new Vector3(positionValue[0], positionValue[1], positionValue[2]);


            //Set Original Value
            float[] positionOriginalValue = component.Transformation.Position.Values;
            originalPosition = new Vector3(positionOriginalValue[0], positionOriginalValue[1], positionOriginalValue[2]) * 1000;

            float[] rotationOriginalValue = component.Transformation.Rotation.Values;
            originalRotation = new Quaternion(rotationOriginalValue[0], rotationOriginalValue[1], rotationOriginalValue[2], rotationOriginalValue[3]);

            float[] scaleOriginalValue = component.Transformation.Scale.Values;
            originalScale = new Vector3(scaleOriginalValue[0], scaleOriginalValue[1], scaleOriginalValue[2]);


            //Check Position
            var helper = 0.001f;
            // The tolerance is 0.001 units of distance, compared squared so that no square root is
            // needed.
            if (!position.Equals(originalPosition))
            {
                if ((position - originalPosition).sqrMagnitude > helper * helper)
                {
                    posChange = true;
                }
            }

            //Check Rotation
            if (!rotation.Equals(originalRotation))
            {
                // The rotation check compares Euler angle differences with the same 0.001
                // threshold. An angle wrapping from 359.9995 to 0 therefore counts as a change.
                if ((rotation.eulerAngles - originalRotation.eulerAngles).sqrMagnitude > helper * helper)
                {
                    rotationChange = true;
                }
            }

            if (posChange || rotationChange) { transform = true; }

            return transform;
        }

        /// <summary>
        /// Write a new line on the report for the different file
        /// </summary>
        /// <param name="title"> Contain the file name</param>
        /// <param name="transformacion"> Contain if the file has been transformed</param>
        /// <param name="itemOriginalposition"> Contain the existing position</param>
        /// <param name="itemOriginalrotation"> Contain the existing rotation</param>
        /// <param name="itemposition"> Contain the transformed position</param>
        /// <param name="itemrotation"> Contain the transformed rotation</param>
        /// <param name="colorChanges"> Contain if  the file has the same color as the root or a diferent </param>
        /// <param name="itemColor"> Contain the color of the file</param>
        /// <param name="showHide"> Contain if the file is visible or hidden</param>
        private void WriteAnalysisLine(string name, bool transformacion, Vector3 itemOriginalposition, Quaternion itemOriginalrotation, Vector3 itemposition, Quaternion itemrotation, bool colorChanges, Color itemColor, bool showHide)
        {
            _fileName = name;

            if (transformacion)
            {
                _originalPosition = itemOriginalposition.ToString();
                _originalRotation = itemOriginalrotation.eulerAngles.ToString();
                _newPosition = itemposition.ToString();
                _newRotation = itemrotation.eulerAngles.ToString();
            }
            else
            {
                _originalPosition = "";
                _originalRotation = "";
                _newPosition = "";
                _newRotation = "";
            }

            if (colorChanges)
            {
                // The checks rely on 0–255 components: any alpha under 255 reports "Transparent"
                // ahead of the named colours.
                if (itemColor.a < 255)
                {
                    _color = "Transparent";
                }
                else if (itemColor.r == 255 && itemColor.g == 255 && itemColor.b == 0)
                {
                    _color = "Yellow";
                }
                else if (itemColor.r == 255 && itemColor.g == 0 && itemColor.b == 0)
                {
                    _color = "Red";
                }
                else if (itemColor.r == 0 && itemColor.g == 255 && itemColor.b == 0)
                {
                    _color = "Green";
                }
                else
                {
                    _color = string.Format("({0},{1},{2})", itemColor.r, itemColor.g, itemColor.b);
                }
            }
            else
            {
                _color = "";
            }

            if (showHide)
            {
                _showHide = " Hidden ";
            }
            else
            {
                _showHide = "";
            }

            string[] newLine = { _fileName, _originalPosition, _originalRotation, _newPosition, _newRotation, _color, _showHide };
            _output.Add(newLine);
        }

        /// <summary>
        /// Create a csv file to save the indo
        /// </summary>
        private void CreateCSVFile(string pathCSV, string fileName)
        {
            //Create CSV File 
            _csvFile = pathCSV + "/" + Path.GetFileNameWithoutExtension(fileName) + "_report" + ".csv";

            if (File.Exists(_csvFile))
            {
                //Delete if file already exist
                if (!FileInUse(_csvFile))
                {
                    _isOpen = false;

                    // After a successful delete, the recursive call finds no file and just creates
                    // it, so recursion stops after one level.
                    File.Delete(_csvFile);
                    CreateCSVFile(pathCSV, fileName);
                }
                else
                {
                    // If the file is locked, this method still goes on to File.Create, which can
                    // throw on the worker thread.
                    _isOpen = true;
                }
            }

            // Creates or truncates the file, then closes the handle right away so the later
            // WriteAllText can open it.
            _report = File.Create(_csvFile);
            _report.Close();
        }

        /// <summary>
        /// Return if a file is in use or not
        /// </summary>
        /// <param name="path"> The path of the file </param>
        /// <returns>Returns bool</returns>
        private static bool FileInUse(string path)
        {
            try
            {
                // OpenOrCreate succeeds if no other process holds an exclusive lock. An
                // IOException here is treated as "in use".
                using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate))
                { if (fs.CanWrite) { } }
                return false;
            }
            catch (IOException)
            { return true; }
        }

        /// <summary>
        /// Called the function to add into the specified file the changes
        /// </summary>
        private void CreateOrFindCSV(string csvFile)
        {
            string delimiter = ";";
            int count = _output.Count;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int index = 0; index < count; index++)
                sb.AppendLine(CreateCSVLine(delimiter, _output[index]));

            // Overwrites the whole file in one write with every row collected so far, header
            // included.
            File.WriteAllText(csvFile, sb.ToString());
        }

        /// <summary>
        /// Creates an string for the csv file by a given delimiter and an array of strings
        /// </summary>
        /// <param name="delimiter"> Separates the text on the csv file </param>
        /// <param name="line"> all lines for the file </param>
        /// <returns></returns>
        string CreateCSVLine(string delimiter, string[] line)
        {
            for (int i = 0; i < line.Length; i++)
            {
                // Quotes are doubled first, then the field is wrapped in quotes if it holds the
                // delimiter or a newline. For example, a;"b" becomes "a;""b""". This edits the
                // caller's array in place.
                if (line[i].Contains("\""))
                    line[i] = line[i].Replace("\"", "\"\"");

                if (line[i].Contains(delimiter) || line[i].Contains(System.Environment.NewLine))
                    line[i] = string.Format("\"{0}\"", line[i]);
            }

            return string.Join(delimiter, line);
        }
    }
}
