// Stand-in for the Firebird Entity Framework 6 provider (see FbProviderServices): the store types of the
// columns the installer (058) creates and their mapping to and from the model's types.
namespace EntityFramework.Firebird
{
    using System;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Store types: Guid is CHAR(16) OCTETS, bool is SMALLINT, long text is a text BLOB.
    /// </summary>
    public sealed class FbProviderManifest : DbXmlEnabledProviderManifest
    {
        internal const string Token = "3";

        /// <summary>
        /// The manifest declares no store functions, unlike the provider's own manifest, which
        /// lists Firebird's built-in functions, so Entity Framework can map no function call onto a
        /// store function through this one.
        /// </summary>
        private const string Types =
            "<ProviderManifest Namespace=\"Firebird\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>" +
            "<Type Name=\"smallint\" PrimitiveTypeKind=\"Int16\" />" +
            "<Type Name=\"int\" PrimitiveTypeKind=\"Int32\" />" +
            "<Type Name=\"bigint\" PrimitiveTypeKind=\"Int64\" />" +
            "<Type Name=\"float\" PrimitiveTypeKind=\"Single\" />" +
            "<Type Name=\"double\" PrimitiveTypeKind=\"Double\" />" +
            "<Type Name=\"boolean\" PrimitiveTypeKind=\"Boolean\" />" +
            "<Type Name=\"guid\" PrimitiveTypeKind=\"Guid\" />" +
            "<Type Name=\"timestamp\" PrimitiveTypeKind=\"DateTime\"><FacetDescriptions><Precision DefaultValue=\"4\" Constant=\"true\" /></FacetDescriptions></Type>" +
            "<Type Name=\"time\" PrimitiveTypeKind=\"Time\"><FacetDescriptions><Precision DefaultValue=\"4\" Constant=\"true\" /></FacetDescriptions></Type>" +
            "<Type Name=\"decimal\" PrimitiveTypeKind=\"Decimal\"><FacetDescriptions>" +
            "<Precision Minimum=\"1\" Maximum=\"18\" DefaultValue=\"18\" Constant=\"false\" />" +
            "<Scale Minimum=\"0\" Maximum=\"18\" DefaultValue=\"4\" Constant=\"false\" /></FacetDescriptions></Type>" +
            "<Type Name=\"varchar\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength Minimum=\"1\" Maximum=\"32765\" DefaultValue=\"32765\" Constant=\"false\" />" +
            "<Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"false\" Constant=\"true\" /></FacetDescriptions></Type>" +
            "<Type Name=\"char\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength Minimum=\"1\" Maximum=\"32767\" DefaultValue=\"1\" Constant=\"false\" />" +
            "<Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"true\" Constant=\"true\" /></FacetDescriptions></Type>" +
            "<Type Name=\"clob\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength DefaultValue=\"2147483647\" Constant=\"true\" />" +
            "<Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"false\" Constant=\"true\" /></FacetDescriptions></Type>" +
            "<Type Name=\"blob\" PrimitiveTypeKind=\"Binary\"><FacetDescriptions>" +
            "<MaxLength DefaultValue=\"2147483647\" Constant=\"true\" />" +
            "<FixedLength DefaultValue=\"false\" Constant=\"true\" /></FacetDescriptions></Type>" +
            "</Types><Functions /></ProviderManifest>";

        public FbProviderManifest()
            : base(XmlReader.Create(new StringReader(Types)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var name = storeType.EdmType.Name;
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (name)
            {
                case "varchar":
                case "char":
                    var length = MaxLength(storeType);
                    return length.HasValue
                        ? TypeUsage.CreateStringTypeUsage(edm, true, name == "char", length.Value)
                        : TypeUsage.CreateStringTypeUsage(edm, true, name == "char");
                case "clob":
                    return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "blob":
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "decimal":
                    return TypeUsage.CreateDecimalTypeUsage(edm, Facet(storeType, "Precision", (byte)18), Facet(storeType, "Scale", (byte)4));
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                    var length = MaxLength(edmType);
                    var fixedLength = Facet(edmType, "FixedLength", false);
                    if (!length.HasValue)
                    {
                        return TypeUsage.CreateStringTypeUsage(this.Store("clob"), true, false);
                    }

                    return TypeUsage.CreateStringTypeUsage(this.Store(fixedLength ? "char" : "varchar"), true, fixedLength, length.Value);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(this.Store("blob"), false);
                case PrimitiveTypeKind.Decimal:
                    return TypeUsage.CreateDecimalTypeUsage(this.Store("decimal"), Facet(edmType, "Precision", (byte)18), Facet(edmType, "Scale", (byte)4));
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(this.Store("smallint"));
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(this.Store("int"));
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(this.Store("bigint"));
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(this.Store("float"));
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(this.Store("double"));
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(this.Store("boolean"));
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(this.Store("guid"));
                case PrimitiveTypeKind.DateTime: return TypeUsage.CreateDefaultTypeUsage(this.Store("timestamp"));
                case PrimitiveTypeKind.Time: return TypeUsage.CreateDefaultTypeUsage(this.Store("time"));
                default:
                    throw new NotSupportedException("Firebird provider: no store type for " + kind);
            }
        }

        /// <summary>
        /// Every information type throws here, the store schema definition and mapping included,
        /// whereas the provider's own manifest returns those as XML that Entity Framework reads to
        /// learn a database's schema.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new NotSupportedException("Firebird provider: " + informationType);
        }

        private PrimitiveType Store(string name)
        {
            return this.StoreTypeNameToStorePrimitiveType[name];
        }

        private static int? MaxLength(TypeUsage type)
        {
            Facet facet;
            if (type.Facets.TryGetValue("MaxLength", false, out facet) && !facet.IsUnbounded && facet.Value != null)
            {
                return (int)facet.Value;
            }

            return null;
        }

        private static T Facet<T>(TypeUsage type, string name, T fallback)
        {
            Facet facet;
            return type.Facets.TryGetValue(name, false, out facet) && facet.Value is T ? (T)facet.Value : fallback;
        }
    }
}
