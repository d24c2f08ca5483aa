/*
 * Normalizes whitespace: tabs become spaces, runs of spaces collapse to one, and the ends are
 * trimmed.
 */
namespace Dummiesman {
    public static class StringExtensions {
        public static string Clean(this string str) {
            //clean whitespace
            var result = str.Replace('\t', ' ');
            while (result.Contains("  "))
                result = result.Replace("  ", " ");
            return result.Trim();
        }
    }
}
