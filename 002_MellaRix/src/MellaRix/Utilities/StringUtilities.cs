/*
 * String-array extensions that join the elements with a separator given as a char or as a string.
 * The separator goes between elements and never after the last one.
 */
using System.Text;

namespace MellaRix.Utilities
{
    public static class StringUtilities
    {
        /// <summary>
        /// Example: {"a","b","c"} with '/' gives "a/b/c"; an empty array gives an empty string, and
        /// a single element is returned without a separator.
        /// </summary>
        public static string Glue(this string[] arr, char glue)
        {
            var passBuilder = new StringBuilder();
            var length = arr.Length;
            for (int i = 0; i < length; i++)
            {
                passBuilder.Append(arr[i]);
                if (i != length - 1)
                {
                    passBuilder.Append(glue);
                }
            }

            return passBuilder.ToString();
        }

        public static string Glue(this string[] arr, string glue)
        {
            var passBuilder = new StringBuilder();
            var length = arr.Length;
            for (int i = 0; i < length; i++)
            {
                passBuilder.Append(arr[i]);
                if (i != length - 1)
                {
                    passBuilder.Append(glue);
                }
            }

            return passBuilder.ToString();
        }
    }
}
