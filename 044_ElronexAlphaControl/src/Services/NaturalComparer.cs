/*
 * Exposes LogicalStringComparer.Default as an IComparer<T>, forwarding both values unchanged to
 * that non-generic comparer.
 */
using System.Collections;
using System.Collections.Generic;

namespace Elronex.AlphaControl.Services
{
    public class NaturalComparer<T> : IComparer<T>
    {
        private readonly IComparer comparer = LogicalStringComparer.Default;

        public int Compare(T x, T y)
        {
            return comparer.Compare(x, y);
        }
    }
}
