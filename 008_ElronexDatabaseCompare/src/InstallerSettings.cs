namespace Elronex.DatabaseCompare
{
    using System;
    using AlphaService.Database;
    using Library.Settings;

    /// <summary>
    /// Class InstallerSettings.
    /// Implements the <see cref="Elronex.Library.Settings.ISettings" />
    /// </summary>
    /// <seealso cref="Elronex.Library.Settings.ISettings" />
    public class InstallerSettings : ISettings
    {
        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName => throw new NotSupportedException();

        /// <summary>
        /// Gets or sets the database connection string.
        /// </summary>
        /// <value>The database connection string.</value>
        public string DatabaseConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the database provider.
        /// </summary>
        /// <value>The database provider.</value>
        public string DatabaseProvider { get; set; }

        /// <summary>
        /// Invalidates this instance.
        /// </summary>
        public void Invalidate()
        {
            // This settings object only supplies database values through Read; invalidating,
            // merging and writing all throw.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Merges the specified settings.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settings">The settings.</param>
        /// <exception cref="NotSupportedException"></exception>
        /// <returns>T.</returns>
        public T Merge<T>(T settings)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads the settings.
        /// </summary>
        /// <typeparam name="T">The settings type.</typeparam>
        /// <param name="settings">The settings.</param>
        /// <returns>T.</returns>
        public T Read<T>(T settings)
        {
            // Only objects implementing IDatabaseSettings are filled; anything else comes back
            // untouched. The values are null until parseA2Config has stored them.
            if (settings is IDatabaseSettings databaseSettings)
            {
                databaseSettings.Provider = this.DatabaseProvider;
                databaseSettings.ConnectionString = this.DatabaseConnectionString;
            }

            // For a reference type this is the same object that was passed in, now filled in.
            return settings;
        }

        /// <summary>
        /// Writes the specified settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <exception cref="NotSupportedException"></exception>
        public void Write(object settings)
        {
            // Writing back is not supported; callers must not persist through this instance.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallerSettings"/> class.
        /// </summary>
        public InstallerSettings()
        {
        }
    }
}
