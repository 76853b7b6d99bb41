using System.Collections.Generic;
using System.Diagnostics;

namespace Elronex.Extensions
{
    /// <summary>
    /// Provides .NET Framework extensions for text and strings
    /// </summary>
    [DebuggerStepThrough]
    public static class TextExtensions
    {
        /// <summary>
        /// Provides an Split implementation tha tdoes not use regular expressions for performance reasons.
        /// </summary>
        /// <param name="stringToSplit"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string[] Split(this string stringToSplit, char separator)
        {
            List<string> result = new List<string>();
            string buffer = "";
            for (int i = 0; i < stringToSplit.Length; i++)
            {
                if (stringToSplit[i].Equals(separator))
                {
                    // Adjacent separators produce empty strings: "a,,b" gives "a", "", "b".
                    result.Add(buffer);
                    buffer = "";
                }
                else
                {
                    buffer += stringToSplit[i];
                }
            }
            // The last piece is always added, so empty input yields one empty string.
            result.Add(buffer);
            return result.ToArray();
        }
    }
}
