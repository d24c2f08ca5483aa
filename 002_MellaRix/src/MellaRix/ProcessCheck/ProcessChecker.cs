/*
 * Reports whether a process with a given name is running by starting PowerShell's Get-Process with
 * errors silenced and treating any printed output as a match. Each call starts one PowerShell
 * process and waits for it to exit.
 */
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace MellaRix.ProcessCheck
{
  public class ProcessChecker
  {
    public static bool IsProcessRunning(string processName)
    {
      // Straight and typographic quotation marks are removed so the name cannot close the
      // single-quoted -Name argument; a null name becomes an empty one.
      string safeName = processName == null ? "" : Regex.Replace(processName, "['\"\u2018\u2019\u201A\u201B\u201C\u201D\u201E]", "");

      ProcessStartInfo startInfo = new()
      {
        FileName = "powershell.exe",
        Arguments = $"-NoProfile -ExecutionPolicy Bypass -Command \"Get-Process -Name '{safeName}' -ErrorAction SilentlyContinue\"",
        RedirectStandardOutput = true,
        RedirectStandardError = true,
        UseShellExecute = false,
        CreateNoWindow = true,
        StandardOutputEncoding = Encoding.UTF8
      };

      using Process process = new() { StartInfo = startInfo };
      process.Start();

      // Standard output is read to the end before waiting, so a large output cannot fill the pipe
      // and block the child.
      string output = process.StandardOutput.ReadToEnd();
      process.WaitForExit();

      return !string.IsNullOrWhiteSpace(output);
    }
  }
}
