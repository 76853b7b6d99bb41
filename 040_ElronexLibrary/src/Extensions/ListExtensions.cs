/*
 * Adds LINQ-style helpers: iteration, queries filtered by type over object sequences, set
 * difference, multiset comparison, index search and sorting. Sort copies the sequence into an
 * array and orders it with a recursive in-place quicksort, leaving the source untouched.
 * EqualsItems compares two sequences as multisets of keys, ignoring order but counting duplicates.
 */
namespace Elronex.Library.Extensions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The LINQ extensions class.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Perform an action for each element in the list.
        /// </summary>
        /// <typeparam name="T">List type.</typeparam>
        /// <param name="list">List to iterate.</param>
        /// <param name="action">Action to perform.</param>
        public static void ForEach<T>(this IEnumerable<T> list, Action<T> action)
        {
            foreach (T tmp in list)
            {
                action.Invoke(tmp);
            }
        }

        public static TTarget FirstOfTypeOrNull<TTarget>(this IEnumerable<object> list)
        {
            // Gives default(TTarget) when no element has that type, which is null for reference
            // types.
            return list.OfType<TTarget>().FirstOrDefault();
        }

        public static bool Any<TTarget>(this IEnumerable<object> list)
        {
            return list.OfType<TTarget>().Any();
        }

        public static bool Any<TTarget>(this IEnumerable<object> list, Func<TTarget, bool> predicate)
        {
            return list.OfType<TTarget>().Any(predicate);
        }

        public static bool IsEmpty(this IEnumerable<object> list)
        {
            // Binds to Enumerable.Any, because TTarget in this class's overloads cannot be
            // inferred here; true when there are no elements.
            return !list.Any();
        }

        public static IEnumerable<TTarget> Except<TTarget>(this IEnumerable<object> list, params TTarget[] values)
        {
            // Enumerable.Except yields each remaining element once, so duplicates in the source
            // collapse.
            return list.OfType<TTarget>().Except(values.ToList());
        }

        public static IEnumerable<T> Except<T>(this IEnumerable<T> list, params T[] values)
        {
            // Called in static form so the call cannot resolve back to an Except overload in this
            // class.
            return Enumerable.Except(list, values);
        }

        public static bool ContainsAny<T>(this IEnumerable<T> list, IEnumerable<T> values)
        {
            return values.Any(list.Contains);
        }

        /// <summary>
        /// Gets the generic type of a list.
        /// </summary>       
        /// <typeparam name="T">List type.</typeparam>
        /// <param name="list">List as source.</param>
        /// <returns>Generic type of a list.</returns>
        public static Type GetGenericType<T>(this IEnumerable<T> list)
        {
            // Returns the compile-time element type, not the items' runtime types: a List<string>
            // passed as IEnumerable<object> gives object.
            return typeof(T);
        }

        /// <summary>
        /// Sorts the elements of a list using the given comparison.
        /// </summary>        
        public static IEnumerable<T> Sort<T>(this IEnumerable<T> list, Comparison<T> comparison)
        {
            T[] array = list.ToArray();
            // For an empty sequence right is -1, and Quicksort returns at once on its length
            // check.
            Quicksort(array, 0, array.Length - 1, comparison);
            return array;
        }

        public static bool EqualsItems<T>(this IEnumerable<T> list, IEnumerable<T> other)
        {
            return list.EqualsItems(other, i => i);
        }

        public static bool EqualsItems<T, TKey>(this IEnumerable<T> list, IEnumerable<T> other, Func<T, TKey> getKey)
        {
            // Both sequences are enumerated here and again in the loops below.
            if (list.Count() != other.Count())
            {
                return false;
            }

            var keyCounts = new Dictionary<TKey, int>();

            foreach (var i in list)
            {
                var key = getKey(i);
                if (keyCounts.ContainsKey(key))
                {
                    keyCounts[key]++;
                }
                else
                {
                    keyCounts.Add(key, 1);
                }
            }

            foreach (var i in other)
            {
                var key = getKey(i);
                if (keyCounts.ContainsKey(key))
                {
                    keyCounts[key]--;
                }
                else
                {
                    return false;
                }
            }

            // Equal lengths and no unknown key can still hide a mismatch: [a,a,b] against [a,b,b]
            // ends with a at 1 and b at -1, so every count must be back at zero.
            return keyCounts.Values.All(value => value == 0);
        }

        private static void Quicksort<T>(T[] elements, int left, int right, Comparison<T> comparison)
        {
            if (elements.Length == 0)
            {
                return;
            }

            var i = left;
            var j = right;
            // Hoare-style partition around the middle element: after the loop, left..j holds items
            // not greater than the pivot and i..right items not less.
            var pivot = elements[(left + right) / 2];

            while (i <= j)
            {
                while (comparison(elements[i], pivot) < 0)
                {
                    i++;
                }

                while (comparison(elements[j], pivot) > 0)
                {
                    j--;
                }

                if (i <= j)
                {
                    // Swap
                    var tmp = elements[i];
                    elements[i] = elements[j];
                    elements[j] = tmp;
                    i++;
                    j--;
                }
            }

            // Recursive calls
            if (left < j)
            {
                // Example: [3,1,2] with pivot 1 swaps to [1,3,2] with i=1 and j=0, so only the
                // range 1..2 is sorted further.
                Quicksort(elements, left, j, comparison);
            }

            if (i < right)
            {
                Quicksort(elements, i, right, comparison);
            }
        }

        public static int FindIndex<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            if (items == null) throw new ArgumentNullException("items");
            if (predicate == null) throw new ArgumentNullException("predicate");

            // Counts positions from zero and returns at the first match, ending the enumeration
            // there; -1 means no match.
            int retVal = 0;
            foreach (var item in items)
            {
                if (predicate(item)) return retVal;
                retVal++;
            }
            return -1;
        }

        public static int IndexOf<T>(this IEnumerable<T> items, T item)
        {
            // Uses the default equality comparer, so a null item matches null elements.
            return items.FindIndex(i => EqualityComparer<T>.Default.Equals(item, i));
        }
    }
}
