using System.Collections;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// interface defines methods for creating an AlphaControl database context.
    /// </summary>
    public interface IAlphaControlFactory
    {
        /// <summary>
        /// create an AlphaControl.
        /// </summary>
        /// <returns>the data context.</returns>
        AlphaControl CreateAlphaControl();

        /// <summary>
        /// get the database connection string.
        /// </summary>
        string DataSource { get; }

        /// <summary>
        /// Returns the name-value pairs in the ConnectionString.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IDictionary" /> containing each name and value pair in the DBConnectionString object, if parsing is successful.</returns>
        IDictionary GetConnectionStringValues();
    }
}
