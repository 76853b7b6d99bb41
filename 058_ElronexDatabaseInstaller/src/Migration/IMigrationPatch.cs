#pragma warning disable SA1649
namespace Elronex.Database.Installer.Migration
#pragma warning restore SA1649
{
    /// <summary>
    /// Migration mechanism interface.
    /// </summary>
    public interface IMigrationPatch
    {
        /// <summary>
        /// Gets absolute version information for the migration from.
        /// </summary>
        int FromVersion { get; }

        /// <summary>
        /// Gets absolute version information for the migration to.
        /// </summary>
        int ToVersion { get; }

        /// <summary>
        /// Execute the procedure to migrate old structure to new structure.
        /// </summary>
        /// <param name="database">Current database connection.</param>
        void Execute(IDatabaseBase database);
    }
}
