using System.Data.Entity;
using EntityFramework.Firebird;
using FirebirdSql.Data.FirebirdClient;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// Registers the Firebird provider under the name the settings use for it (DatabaseSettings.Provider).
    /// Entity Framework finds this class because it stands in the assembly of the AlphaControl context.
    /// </summary>
    public class AlphaControlConfiguration : DbConfiguration
    {
        public const string FirebirdProvider = "Elronex.FirebirdSql.Data.FirebirdClient";

        public AlphaControlConfiguration()
        {
            this.SetProviderFactory(FirebirdProvider, FirebirdClientFactory.Instance);
            this.SetProviderServices(FirebirdProvider, FbProviderServices.Instance);
        }
    }
}
