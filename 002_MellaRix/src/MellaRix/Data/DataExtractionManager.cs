/*
 * Extracts zip archives into a chosen folder, the CAD directory, a folder named after the archive
 * beside it, or a freshly emptied folder. Every public method funnels into ExtractZip, which
 * returns the target folder on success. On any exception it returns an empty string.
 */
using MellaRix.UI;
using System.IO;
using System.IO.Compression;

namespace MellaRix.Data
{
    public class DataExtractionManager : Singleton<DataExtractionManager>
    {
        public string ExtractZipFileDirectory(string zipPath, string folderPath)
        {
            return ExtractZip(zipPath, folderPath);
        }

        public string ExtractZipFileCADDirectory(string zipPath)
        {
            string folderPath = IOUtility.CADDirectory;
            return ExtractZip(zipPath, folderPath);
        }
        
        public string ExtractZipFileToSameDirectory(string zipPath)
        {
            string parentFolder = Path.GetDirectoryName(zipPath);
            // For "models/part.zip" this gives "models/part" as the target folder.
            string folderName = Path.GetFileNameWithoutExtension(zipPath); 
            string path = Path.Combine(parentFolder, folderName);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            
            return ExtractZip(zipPath, path);
        }

        public string ExtractZipFileReplace(string zipPath, string folderPath)
        {
            // Deleting and recreating the folder leaves only the archive's entries. If extraction
            // then fails, the folder stays empty.
            DeleteDirectory(folderPath);
            System.IO.Directory.CreateDirectory(folderPath);
            return ExtractZip(zipPath, folderPath);
        }
        private string ExtractZip(string zipPath, string folderPath)
        {
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(zipPath))
                {
                    UI.ZipArchiveExtensions.ExtractToDirectory(archive, folderPath, true);
                }

                return folderPath;
            }
            catch
            {
                return "";
            }
        }

        public void DeleteDirectory(string folderPath)
        {
            if (System.IO.Directory.Exists(folderPath))
            {
                IOUtility.DeleteDirectory(folderPath);
            }
        }

    }
}
