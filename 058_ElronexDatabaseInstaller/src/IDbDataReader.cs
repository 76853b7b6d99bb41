using System.Data;

namespace Elronex.Database.Installer
{
    /// <summary>
    /// Wrap interface combined with IDataReader and providing a HasRows property.
    /// </summary>
    public interface IDbDataReader : IDataReader
    {
        /// <summary>
        /// Gets a value indicating whether the data reader has any rows.
        /// </summary>
        bool HasRows { get; }
    }
}
