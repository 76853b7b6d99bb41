namespace Elronex.Library.Extensions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The enum extensions class.
    /// </summary>
    public static class EnumExtensions
    {
        #region Methods (9) 

        // Public Methods (9) 

        /// <summary>
        /// Determines whether the enumeration contains a specific value.
        /// </summary>
        /// <typeparam name="T">Enum type.</typeparam>
        /// <param name="type">Enum value as target type.</param>
        /// <param name="value">Value to determine whether it is contained by a specific target type.</param>
        /// <returns>Whether the value is contained in enum value.</returns>
        public static bool Contains<T>(this Enum type, T value)
        {
            // Flag test: true when every bit of value is set in type. For example, 0b0110 contains
            // 0b0010, and 0 is always contained. Unboxing to int works only for int-backed enums
            // or ints; anything else lands in the catch and gives false.
            try
            {
                int mask = (int)(object)type;
                int check = (int)(object)value;
                return (mask & check) == check;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True if any of the values is contained. An empty list gives false.
        /// </summary>
        public static bool Any<T>(this Enum type, params T[] values)
        {
            try
            {
                return values.Any(type.Contains);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Compares the whole underlying value, not individual flags.
        /// </summary>
        public static bool Is<T>(this Enum type, T value)
        {
            try
            {
                int mask = (int)(object)type;
                int check = (int)(object)value;
                return mask == check;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// An argument that is itself a collection is flattened into its items. Those items must
        /// unbox to int, otherwise the result is false.
        /// </summary>
        public static bool IsIn<T>(this Enum type, params T[] values)
        {
            try
            {
                var intValues = new List<int>();
                foreach (var value in values)
                {
                    var enumerable = value as IEnumerable;
                    if (enumerable != null)
                        intValues.AddRange(enumerable.Cast<int>());
                    else
                        intValues.Add((int)(object)value);
                }
                // A List<int> is not an int[], so this call binds to the IEnumerable overload, not
                // back to this one.
                return type.IsIn<int>(intValues);
            }
            catch
            {
                return false;
            }
        }

        public static bool IsIn<T>(this Enum type, IEnumerable<T> values)
        {
            try
            {
                int mask = (int)(object)type;
                return values.Cast<int>().Contains(mask);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Appends a new enumerated value onto an existing enumerated value.
        /// </summary>
        /// <typeparam name="T">Enum type.</typeparam>
        /// <param name="type">Enum value as target type.</param>
        /// <param name="value">Value to be appended.</param>
        /// <exception cref="ArgumentException">Thrown if the value cannot be appended in this case.</exception>
        public static T Add<T>(this Enum type, T value)
        {
            try
            {
                // Sets value's bits. T must be the enum or int so that the result unboxes back to
                // T; a failure is wrapped in ArgumentException.
                return (T)(object)((int)(object)type | (int)(object)value);
            }
            catch(Exception ex)
            {
                throw new ArgumentException(string.Format("Could not append value ({0}) from enumerated type '{1}'.", value, typeof(T).Name), ex);
            }
        }

        /// <summary>
        /// Removes an enumerated value from an existing enumerated value.
        /// </summary>
        /// <typeparam name="T">Enum type.</typeparam>
        /// <param name="type">Enum value as target type.</param>
        /// <param name="value">Value to be removed.</param>
        /// <exception cref="ArgumentException">Thrown if the value cannot be removed in this case.</exception>
        public static T Remove<T>(this Enum type, T value)
        {
            try
            {
                // Clears value's bits: 0b0111 with 0b0010 removed gives 0b0101.
                return (T)(object)((int)(object)type & ~(int)(object)value);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format("Could not remove value ({0}) from enumerated type '{1}'.", value, typeof(T).Name), ex);
            }
        }

        public static IEnumerable<T> Values<T>()
        {
            // T must be an enum type, or the cast throws.
            return (T[])Enum.GetValues(typeof(T));
        }

        public static void ForEach<T>(Action<T> action)
        {
            Values<T>().ForEach(action);
        }

        #endregion Methods 
    }
}
