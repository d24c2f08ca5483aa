/*
 * Adds an overwrite option to zip extraction. Without it, the library's own extraction runs; with
 * it, each entry is written one by one, replacing files already present.
 */
using System.IO;
using System.IO.Compression;

namespace MellaRix.UI
{
	public static class ZipArchiveExtensions
	{
		public static void ExtractToDirectory(this ZipArchive archive, string destinationDirectoryName, bool overwrite)
		{
			if (!overwrite)
			{
				archive.ExtractToDirectory(destinationDirectoryName);
				return;
			}

			DirectoryInfo di = Directory.CreateDirectory(destinationDirectoryName);
			string destinationDirectoryFullPath = di.FullName;
			// The trailing separator keeps the prefix test from accepting a sibling folder such as
			// C:\out2 for C:\out.
			if (!destinationDirectoryFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				destinationDirectoryFullPath += Path.DirectorySeparatorChar;
			}

			foreach (ZipArchiveEntry file in archive.Entries)
			{
				// An entry such as ../x.txt under C:\out\ resolves to C:\x.txt and fails the check
				// below.
				string completeFileName = Path.GetFullPath(Path.Combine(destinationDirectoryFullPath, file.FullName));

				if (!completeFileName.StartsWith(destinationDirectoryFullPath, System.StringComparison.OrdinalIgnoreCase))
				{
					throw new IOException(
						"Trying to extract file outside of destination directory. See this link for more info: https://snyk.io/research/zip-slip-vulnerability");
				}

				if (file.Name == "")
				{
					// Assuming Empty for Directory
					Directory.CreateDirectory(Path.GetDirectoryName(completeFileName));
					continue;
				}

				Directory.CreateDirectory(Path.GetDirectoryName(completeFileName));
				file.ExtractToFile(completeFileName, true);
			}
		}
	}
}
