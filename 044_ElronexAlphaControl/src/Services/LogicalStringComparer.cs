/*
 * Orders strings for display by walking both strings in step. Where both sides reach a digit, the
 * whole digit runs are compared as numbers; otherwise single characters are compared in the
 * current culture, ignoring case. The object overload turns its arguments into strings first, and
 * the shared Default instance serves both IComparer and IComparer<string> callers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Elronex.AlphaControl.Services
{
    /// <summary>
    /// Compares texts the way a person sorts them: runs of digits by their number ("Team 2" before
    /// "Team 10"), everything else by the current culture, ignoring case.
    /// </summary>
    public class LogicalStringComparer : IComparer, IComparer<string>
    {
        public static readonly LogicalStringComparer Default = new LogicalStringComparer();

        public int Compare(object x, object y)
        {
            return Compare(x == null ? null : x.ToString(), y == null ? null : y.ToString());
        }

        public int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                // Null sorts before any string, and two nulls are equal.
                return x == null ? (y == null ? 0 : -1) : 1;
            }

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int startX = i, startY = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    // Leading zeros are dropped, so "007" and "7" compare equal. After that, the
                    // shorter run is the smaller number, e.g. "10" against "9" has length 2
                    // against 1, so 10 is larger. Nothing is parsed into an int, so runs of any
                    // length work.
                    var numberX = x.Substring(startX, i - startX).TrimStart('0');
                    var numberY = y.Substring(startY, j - startY).TrimStart('0');
                    var result = numberX.Length != numberY.Length
                        ? numberX.Length.CompareTo(numberY.Length)
                        : string.CompareOrdinal(numberX, numberY);
                    if (result != 0)
                    {
                        return result;
                    }
                }
                else
                {
                    var result = string.Compare(x[i].ToString(), y[j].ToString(), StringComparison.CurrentCultureIgnoreCase);
                    if (result != 0)
                    {
                        return result;
                    }

                    i++;
                    j++;
                }
            }

            // When one string runs out first, the one with characters left is larger, so "Team"
            // sorts before "Team 2".
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
