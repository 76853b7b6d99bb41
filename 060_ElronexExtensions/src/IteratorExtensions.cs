using System;
using System.Collections.Generic;

namespace Elronex.Extensions
{
    /// <summary>
    /// Contains extensions for IEnumerable
    /// </summary>
    public static class IteratorExtensions
    {
        /// <summary>
        /// Executes the action for each member of the enumeration
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="arg"></param>
        /// <param name="action"></param>
        public static void ForEach<T>(this IEnumerable<T> arg, Action<T> action)
        {
            // Runs at once, not deferred; an exception from the action stops the remaining items.
            foreach (T item in arg)
            {
                action.Invoke(item);
            }
        }

        /// <summary>
        /// Executes the action for each member of the enumeration, where the predicate is true for this item
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="arg"></param>
        /// <param name="action"></param>
        /// <param name="predicate"></param>
        public static void ForEach<T>(this IEnumerable<T> arg, Action<T> action, Predicate<T> predicate)
        {
            foreach (T item in arg)
            {
                // The predicate is evaluated before the action for each item; items failing it are
                // skipped.
                if (predicate.Invoke(item))
                {
                    action.Invoke(item);
                }
            }
        }
    }
}
