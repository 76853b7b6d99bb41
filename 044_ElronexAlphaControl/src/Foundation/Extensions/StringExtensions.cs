/*
 * Tests whether toCheck occurs in source under the given comparison; an empty toCheck always
 * matches.
 */
using System;

namespace Elronex.AlphaControl.Foundation.Extensions
{
    public static class StringExtensions
    {
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            return source.IndexOf(toCheck, comp) >= 0;
        }
    }
}
