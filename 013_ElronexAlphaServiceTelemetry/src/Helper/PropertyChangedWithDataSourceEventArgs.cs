using System;
using Elronex.Library;

namespace Elronex.AlphaService.Telemetry.Helper
{
    /// <summary>
    /// EventArgs that are specified for <see cref="PropertyChangedWithDataSourceEventArgs{T}"/>
    /// </summary>
    /// <typeparam name="T">The type of the T new value of the property that has been changed.</typeparam>
    public class PropertyChangedWithDataSourceEventArgs<T> : PropertyChangedExtEventArgs<T>
    {
        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyChangedWithDataSourceEventArgs{T}" /> class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="oldValue">The old value of the property that is changing.</param>
        /// <param name="newValue">The new value of the property that has been changed.</param>
        /// <param name="dataSource">The source that indicates the changing of a property.</param>
        public PropertyChangedWithDataSourceEventArgs(string propertyName, T oldValue, T newValue, TelemetryDataSource dataSource)
            : base(propertyName, oldValue, newValue)
        {
            // Set once here; the private setter keeps the source fixed for the life of the event.
            DataSource = dataSource;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the data source.
        /// </summary>
        public TelemetryDataSource DataSource { get; private set; }
        #endregion

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Appends the source to the base text in the same "by" format as the changing event.
            return string.Format("{0} by {1}", base.ToString(), DataSource);
        }
    }
}
