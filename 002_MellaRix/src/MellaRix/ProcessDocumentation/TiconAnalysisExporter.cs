/*
 * Collects the builder's objects, tasks and handling information into one Analysis and writes it
 * as UTF-8 XML using XmlSerializer. Each call writes a new file in the reports directory, named
 * after the current local time.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

namespace MellaRix.ProcessDocumentation
{
    public static class TiconAnalysisExporter
    {
        public static void Export(IAnalysisBuilder analysisBuilder)
        {
            Analysis analysis = new Analysis
            {
                HandledObjects = analysisBuilder.HandlingObjects.ToArray(),
                AnalysisTasks = analysisBuilder.AnalysisTasks.ToArray(),
                HandlingInformation = analysisBuilder.HandlingInformations.ToArray()
            };

            // Serializing the object into XML
            XmlSerializer serializer = new XmlSerializer(typeof(Analysis));
            Encoding encoding = Encoding.GetEncoding("UTF-8");

            // The month has no leading zero, and the time is precise only to the second.
            FileInfo sourceFile = new FileInfo(Path.Combine(IOUtility.ReportsDirectory,"analysis_" + DateTime.Now.ToString("yyyy-M-dd--HH-mm-ss") + ".xml"));
            Debug.Log("Analysis written to " + sourceFile.FullName);

            // Passing false overwrites any existing file, so two exports within the same second
            // write to one file.
            using (StreamWriter streamWriter = new StreamWriter(sourceFile.FullName, false, encoding))
            {
                serializer.Serialize(streamWriter, analysis);
            }
        }
    }
}
