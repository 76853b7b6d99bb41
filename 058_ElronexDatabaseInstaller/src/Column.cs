/*
 * Describes one table column as a plain settable model, filled either by object initialisers or by
 * Create from an SMO column read from a live server. Equals and GetHashCode compare two such
 * descriptions and take default and identity details into account only when their flags are set,
 * so a definition can be checked against what the database holds. GetCode renders a column back as
 * C# initialiser text. The Default and IdentitySeed setters keep HasDefault and HasIdentity in
 * step with the values assigned.
 */
using System;
using System.Diagnostics;
using System.Text;
using JetBrains.Annotations;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer
{
    [DebuggerDisplay("Name = {Name}")]
    public class Column
    {
        /// <summary>
        /// Starts as a non-nullable VarChar column with empty name, collation and default name, no
        /// default and no identity; _default stays null until it is set.
        /// </summary>
        public Column()
        {
            Nullable = false;
            Name = string.Empty;
            DefaultName = string.Empty;
            Collation = string.Empty;
            DbType = SqlDataType.VarChar;
            MaxLength = 0;
            Precision = 0;
            Scale = 0;
            HasDefault = false;
            HasIdentity = false;
        }

        public bool Nullable { get; set; }

        public string Name { get; set; }

        public string Collation { get; set; }

        public SqlDataType DbType { get; set; }

        public int MaxLength { get; set; }

        public int Precision { get; set; }

        public int Scale { get; set; }

        public bool HasDefault { get; set; }

        public string DefaultName { get; set; }

        private string _default;

        /// <summary>
        /// Assigning null is ignored and leaves HasDefault as it was. Any other value sets
        /// HasDefault, and the two-character text '' is stored as an empty string. This setter
        /// never clears HasDefault.
        /// </summary>
        public string Default
        {
            get
            {
                return _default;
            }
            set
            {
                if (value != null)
                {
                    if (value == "''")
                    {
                        _default = string.Empty;
                    }
                    else
                    {
                        _default = value;
                    }
                    HasDefault = true;
                }
            }
        }

        public bool HasIdentity { get; set; }

        /// <summary>
        /// Only assigned inside this class, by Create.
        /// </summary>
        public long IdentityIncrement { get; private set; }

        private long _identitySeed;

        /// <summary>
        /// Only a positive seed is stored, and storing it also turns HasIdentity on. Zero or a
        /// negative value leaves both the previous seed and HasIdentity unchanged, so a seed of 0
        /// keeps IdentitySeed at 0.
        /// </summary>
        public long IdentitySeed
        {
            get
            {
                return _identitySeed;
            }

            private set
            {
                if (value > 0)
                {
                    _identitySeed = value;
                    HasIdentity = true;
                }
            }
        }

        /// <summary>
        /// Two columns differ as soon as their HasDefault or HasIdentity flags differ. Default and
        /// DefaultName are checked only when both columns have a default, and increment and seed
        /// only when both have an identity, so values behind a cleared flag are ignored. The last
        /// line compares the remaining attributes, DefaultName among them, with ordinal string
        /// equality, so names that differ only in case are not equal.
        /// </summary>
        private bool Equals(Column other)
        {
            if (HasDefault != other.HasDefault)
            {
                return false;
            }
            if (HasIdentity != other.HasIdentity)
            {
                return false;
            }
            if (HasDefault)
            {
                if (!string.Equals(Default, other.Default))
                {
                    return false;
                }
                if (!string.Equals(DefaultName, other.DefaultName))
                {
                    return false;
                }
            }
            if (HasIdentity)
            {
                if (IdentityIncrement != other.IdentityIncrement)
                {
                    return false;
                }
                if (IdentitySeed != other.IdentitySeed)
                {
                    return false;
                }
            }
            return Nullable.Equals(other.Nullable) && string.Equals(Name, other.Name) && string.Equals(DefaultName, other.DefaultName) && string.Equals(Collation, other.Collation) && DbType == other.DbType && MaxLength == other.MaxLength && Precision == other.Precision && Scale == other.Scale;
        }

        /// <summary>
        /// Only instances of exactly the same runtime type can be equal, so a subclass instance
        /// never equals a plain Column.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            else if (obj.GetType() != GetType())
            {
                return false;
            }

            var result = Equals((Column)obj);
            if (!result)
            {
                result = Equals((Column)obj);
            }
            return result;
        }
        /// <summary>
        /// Mixes the fields with the multiply-by-397-and-XOR pattern and adds the default and
        /// identity values under the same flags Equals uses, so two columns that Equals calls equal
        /// also get the same hash. The long identity values are cast to int, which keeps only their
        /// low 32 bits.
        /// </summary>
        public override int GetHashCode()
        {
            {
                int hashCode = Nullable.GetHashCode();
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Collation != null ? Collation.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)DbType;
                hashCode = (hashCode * 397) ^ (MaxLength);
                hashCode = (hashCode * 397) ^ (Precision);
                hashCode = (hashCode * 397) ^ (Scale);
                if (HasDefault)
                {
                    hashCode = (hashCode * 397) ^ (Default != null ? Default.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (DefaultName != null ? DefaultName.GetHashCode() : 0);
                }
                if (HasIdentity)
                {
                    hashCode = (hashCode * 397) ^ (int)(IdentityIncrement);
                    hashCode = (hashCode * 397) ^ (int)(IdentitySeed);
                }
                return hashCode;
            }
        }

        /// <summary>
        /// object.Equals returns true for two nulls and false for a single null before it calls the
        /// override, so both operators accept null on either side.
        /// </summary>
        public static bool operator ==(Column left, Column right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(Column left, Column right)
        {
            return !object.Equals(left, right);
        }

        /// <summary>
        /// Builds text such as: Column { Name= "Id", DbType = SqlDataType.Int, MaxLength = 4,
        /// Precision = 10, Scale = 0, HasIdentity = true, IdentityIncrement = 1, IdentitySeed = 1}.
        /// The Nullable, Collation, default and identity parts appear only when they are set.
        /// </summary>
        public string GetCode()
        {
            var str = new StringBuilder();
            str.Append("Column { Name= \"");
            str.Append(Name);
            str.Append("\", ");
            str.Append("DbType = SqlDataType.");
            str.Append(DbType.ToString());
            str.Append(", MaxLength = ");
            str.Append(MaxLength);
            str.Append(", Precision = "+ Precision);
            str.Append(", Scale = " + Scale);
            if (Nullable)
            {
                str.Append(", Nullable = true");
            }
            if (!string.IsNullOrEmpty(Collation))
            {
                str.Append(", Collation = \"" + Collation + "\"");
            }
            if (HasDefault)
            {
                str.Append(", HasDefault = true");
                str.Append(", Default = \"" + Default + "\"");
                str.Append(", DefaultName = \"" + DefaultName + "\"");
            }
            if (HasIdentity)
            {
                str.Append(", HasIdentity = true");
                str.Append(", IdentityIncrement = " + IdentityIncrement + ", IdentitySeed = " + IdentitySeed);
            }
            str.Append("}");
            return str.ToString();
        }

        /// <summary>
        /// Initialiser assignments run in order, so HasIdentity first takes column.Identity and the
        /// IdentitySeed setter then switches it on whenever the seed is positive. Collation stays
        /// empty when the server reports none.
        /// </summary>
        public static Column Create([NotNull]Microsoft.SqlServer.Management.Smo.Column column)
        {
            var result = new Column
            {
                Name = column.Name,
                Nullable = column.Nullable,
                DbType = column.DataType.SqlDataType,
                MaxLength = column.DataType.MaximumLength,
                Precision = column.DataType.NumericPrecision,
                Scale = column.DataType.NumericScale,
                HasIdentity = column.Identity,
                IdentityIncrement = column.IdentityIncrement,
                IdentitySeed = column.IdentitySeed
            };
            if (!string.IsNullOrEmpty(column.Collation))
            {
                result.Collation = column.Collation;
            }
            if (column.DefaultConstraint != null)
            {
                result.HasDefault = true;
                // Worked cases: "((0))" becomes 0 after the brackets are trimmed. "('abc')"
                // becomes 'abc', and the next step then strips the quotes to give abc. "('')"
                // becomes '', which the Default setter turns into an empty string, so the quote
                // check then finds nothing to strip.
                result.Default = column.DefaultConstraint.Text.Trim(new[] { '(', ')' });
                if (result.Default.StartsWith("'") && result.Default.EndsWith("'"))
                {
                    result.Default = result.Default.Substring(1, result.Default.Length - 2);
                }
                result.DefaultName = column.DefaultConstraint.Name;
            }

            // The type check runs after the result is built, so for any listed type the whole
            // column is rejected with an exception and nothing is returned.
            switch (column.DataType.SqlDataType)
            {
                case SqlDataType.None:
                case SqlDataType.Image:
                case SqlDataType.Timestamp:
                case SqlDataType.UserDefinedDataType:
                case SqlDataType.UserDefinedType:
                case SqlDataType.Variant:
                case SqlDataType.Xml:
                case SqlDataType.SysName:
                case SqlDataType.UserDefinedTableType:
                case SqlDataType.HierarchyId:
                case SqlDataType.Geometry:
                case SqlDataType.Geography:
                    throw new InvalidArgumentException(string.Format("SQL Data type {0} not supported.", column.DataType.SqlDataType));
            }

            return result;
        }
    }
}
