using System.Collections;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.DependencyResolution;
using Elronex.Library;
using Elronex.Library.Settings;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// Builds the AlphaControl context from the "Database" section of the settings registered in the service
    /// locator: the provider's connection with the connection string, the schema, and the provider's DbExtension.
    /// </summary>
    public class AlphaControlFactory : IAlphaControlFactory
    {
        static AlphaControlFactory()
        {
            // The provider registration (AlphaControlConfiguration) must be in force before the provider is looked up.
            DbConfiguration.LoadConfiguration(typeof(AlphaControl));
        }

        public AlphaControl CreateAlphaControl()
        {
            var settings = ReadSettings();
            var factory = DbConfiguration.DependencyResolver.GetService<DbProviderFactory>(settings.Provider);
            var connection = factory.CreateConnection();
            connection.ConnectionString = DatabaseSettings.ResolveProgramFilesPathPlaceHolder(settings.ConnectionString);
            var context = new AlphaControl(connection, settings.Schema);
            context.DbExtension = settings.Provider.ToLower().Contains("sqlclient")
                ? new DbExtensionMsSql(context)
                : new DbExtensionDefault(context);
            return context;
        }

        public string DataSource
        {
            get
            {
                var values = this.GetConnectionStringValues();
                foreach (var key in new[] { "data source", "datasource", "server" })
                {
                    if (values.Contains(key))
                    {
                        return values[key] as string;
                    }
                }

                return string.Empty;
            }
        }

        public IDictionary GetConnectionStringValues()
        {
            return new DbConnectionStringBuilder
            {
                ConnectionString = DatabaseSettings.ResolveProgramFilesPathPlaceHolder(ReadSettings().ConnectionString)
            };
        }

        private static DatabaseSettings ReadSettings()
        {
            return ServiceLocator.Instance.Resolve<ISettings>().Read(new DatabaseSettings());
        }
    }
}
