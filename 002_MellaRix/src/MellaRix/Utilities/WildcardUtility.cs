/*
 * Matches a string against a wildcard pattern by turning it into a regex: * matches any run and ?
 * matches zero or one character.
 */
using System.Text.RegularExpressions;

namespace MellaRix.Utilities
{
    public static class WildcardUtility
    {
        public static bool IsMatch(this string str, string wildcardPattern)
        {
            //pattern to regex pattern
            string pattern = Regex.Escape(wildcardPattern).Replace("\\*", ".*").Replace("\\?", ".?");
            // The regex is unanchored, so "a*c" also matches "xabcx".
            return Regex.IsMatch(str, pattern);
        }
    }
}
