using System.IO;

namespace MellaRix
{
    /// <summary>
    /// File name helpers.
    /// </summary>
    public static class FileUtility
    {
        /// <summary>
        /// The path for a copy of the file: the scene extension and " - Copy" added to the name, with
        /// a number when that file exists already. Example: "C:\m\part.obj" gives
        /// "C:\m\part - Copy.xvr", then "C:\m\part - Copy (2).xvr".
        /// </summary>
        public static string ModifyFilePath(string path)
        {
            string directory = Path.GetDirectoryName(path) ?? string.Empty;
            string name = Path.GetFileNameWithoutExtension(path) + " - Copy";
            string extension = "." + IOUtility.FILE_EXTENSION;
            string result = Path.Combine(directory, name + extension);
            for (int i = 2; File.Exists(result); i++)
            {
                result = Path.Combine(directory, name + " (" + i + ")" + extension);
            }
            return result;
        }
    }
}
