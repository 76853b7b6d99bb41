using Elronex.Library;

namespace Elronex.AlphaService.Telemetry.Helper
{
    /// <summary>
    /// EventArgs that are specified for <see cref="PropertyChangingWithDataSourceEventArgs{T}"/>
    /// </summary>
    /// <typeparam name="T">The type of the T value of the property that is changing.</typeparam>
    public class PropertyChangingWithDataSourceEventArgs<T> : PropertyChangingExEventArgs<T>, IPropertyChangingWithDataSourceEventArgs
    {
        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyChangingWithDataSourceEventArgs{T}" /> class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="oldValue">The old value of the property that is changing.</param>
        /// <param name="newValue">The new value of the property that is changing.</param>
        /// <param name="dataSource">The source that indicates the changing of a property.</param>
        public PropertyChangingWithDataSourceEventArgs(string propertyName, T oldValue, T newValue, TelemetryDataSource dataSource)
            : base(propertyName, oldValue, newValue)
        {
            // Tags the changing event with who made the change, so listeners can tell sources
            // apart.
            DataSource = dataSource;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the data source.
        /// </summary>
        public TelemetryDataSource DataSource { get; private set; }

        /// <summary>
        /// Gets the old value (using a ToString method internally).
        /// </summary>
        public string OldValueAsString
        {
            get
            {
                // Copied into a local so the null check and ToString act on one read of the value.
                var oldValue = OldValue;
                return oldValue == null ? null : oldValue.ToString();
            }
        }

        /// <summary>
        /// Gets the new value  (using a ToString method internally).
        /// </summary>
        public string NewValueAsString
        {
            get
            {
                var newValue = NewValue;
                return newValue == null ? null : newValue.ToString();
            }
        }
        #endregion

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Appends the source to the base text, for example "... by " followed by the
            // DataSource value.
            return string.Format("{0} by {1}", base.ToString(), DataSource);
        }
    }
}
