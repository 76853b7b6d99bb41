// Stand-in for the Firebird Entity Framework 6 provider, which is not served. Written for this project:
// it turns the command trees of the project's own queries, inserts, updates and deletes into Firebird SQL
// and hands them to FirebirdSql.Data.FirebirdClient.
namespace EntityFramework.Firebird
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using FirebirdSql.Data.FirebirdClient;

    /// <summary>
    /// Provider services: the manifest (type mapping) and the command definitions (SQL and parameters).
    /// </summary>
    public sealed class FbProviderServices : DbProviderServices
    {
        public static readonly FbProviderServices Instance = new FbProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var generator = new FbSqlGenerator();
            var command = new FbCommand(generator.Generate(commandTree));
            foreach (var parameter in commandTree.Parameters)
            {
                var fbParameter = command.CreateParameter();
                fbParameter.ParameterName = parameter.Key;
                fbParameter.DbType = GetDbType(parameter.Value);
                command.Parameters.Add(fbParameter);
            }

            foreach (var constant in generator.Constants)
            {
                command.Parameters.Add(new FbParameter(constant.Key, constant.Value));
            }

            return this.CreateCommandDefinition(command);
        }

        /// <summary>
        /// The connection is ignored and never opened, so every server gets the same fixed token,
        /// whereas the provider itself derives the token from the server's version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return FbProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new FbProviderManifest();
        }

        internal static DbType GetDbType(TypeUsage type)
        {
            var primitive = type.EdmType as PrimitiveType;
            switch (primitive == null ? PrimitiveTypeKind.String : primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Binary: return DbType.Binary;
                case PrimitiveTypeKind.Boolean: return DbType.Int16;
                case PrimitiveTypeKind.Byte: return DbType.Int16;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.Time: return DbType.Time;
                case PrimitiveTypeKind.Decimal: return DbType.Decimal;
                case PrimitiveTypeKind.Double: return DbType.Double;
                case PrimitiveTypeKind.Single: return DbType.Single;
                case PrimitiveTypeKind.Guid: return DbType.Guid;
                case PrimitiveTypeKind.Int16: return DbType.Int16;
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Int64: return DbType.Int64;
                default: return DbType.String;
            }
        }
    }
}
