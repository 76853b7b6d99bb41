/*
 * Combines comparers in order: Compare returns the first nonzero result, so later comparers only
 * break ties. With no comparers, or all returning zero, the values compare equal.
 */
using System.Collections;
using System.Collections.Generic;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Services
{
    public class ComparerSequential : IComparer
    {
        private readonly IList<IComparer> _comparer = new List<IComparer>();

        public ComparerSequential()
        {
        }

        /// <summary>
        /// A null array adds nothing, and Add returns this so further comparers can be chained.
        /// </summary>
        public ComparerSequential(params IComparer[] comparer)
        {
            comparer?.ForEach(c => { Add(c); });
        }

        public ComparerSequential Add(IComparer comparer)
        {
            _comparer.Add(comparer);

            return this;
        }

        public void Clear()
        {
            _comparer.Clear();
        }

        public int Compare(object x, object y)
        {
            var result = 0;

            var index = 0;

            while (result == 0 && index < _comparer.Count)
            {
                result = _comparer[index++].Compare(x, y);
            }

            return result;
        }
    }
}
