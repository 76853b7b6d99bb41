using System.ComponentModel;
using System.Collections.Generic;
using Elronex.Library;

namespace Elronex.AlphaService.Telemetry.Helper
{
    /// <summary>
    /// Extension methods for <see cref="PropertyChangedEventArgs"/>
    /// </summary>
    public static class PropertyChangedEventArgsExtensions
    {
        /// <summary>
        /// Determines whether the property with the specified name has been changed to the specified new value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="args">The <see cref="PropertyChangedEventArgs"/> args.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="newValue">The new value.</param>
        /// <returns></returns>
        public static bool IsPropertyChangedTo<T>(this PropertyChangedEventArgs args, string propertyName, T newValue)
        {
            // Matches only when the args were created with the same T; args of another type
            // argument or plain args give false.
            var extendedArgs = args as PropertyChangedExtEventArgs<T>;
            // Compares with the default equality of T, so two nulls count as equal.
            return (extendedArgs != null) && (extendedArgs.PropertyName == propertyName) && (EqualityComparer<T>.Default.Equals(extendedArgs.NewValue, newValue));
        }
    }
}
