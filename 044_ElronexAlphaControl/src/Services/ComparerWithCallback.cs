/*
 * Adapts a typed callback to the non-generic IComparer by casting both arguments to T; values of
 * another type throw InvalidCastException.
 */
using System;
using System.Collections;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Services
{
    public class ComparerWithCallback<T> : IComparer
    {
        private readonly Func<T, T, int> _compareCallback;

        public ComparerWithCallback(Func<T, T, int> compareCallback)
        {
            _compareCallback = compareCallback;
        }

        public int Compare(object x, object y)
        {
            return _compareCallback((T)x, (T)y);
        }
    }
}
