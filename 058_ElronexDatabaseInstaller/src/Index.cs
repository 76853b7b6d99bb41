/*
 * Index and ForeignKey hold the index and foreign key metadata of a table as plain values. Each is
 * filled from a SQL Server Management Objects (SMO) object by its static Create method. GetCode
 * turns each back into C# object-initializer source text. The two types have value equality over
 * every property, so separately built instances with the same metadata compare and hash equal, for
 * example one read from a live database and one written out by GetCode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Elronex.Database.Installer
{
    /// <summary>
    /// An index on a table. Columns and Directions are parallel arrays, so position i of Directions
    /// gives the sort order of the column at position i of Columns.
    /// </summary>
    [DebuggerDisplay("Name = {Name}")]
    public class Index
    {
        /// <summary>
        /// The constructor leaves Name, Columns and Directions null; Create or an object
        /// initializer must set the arrays before Equals or GetCode is called.
        /// </summary>
        public Index()
        {
            IsUnique = false;
            IsPrimary = false;
            IsClustered = false;
        }

        /// <summary>
        /// Name of the index.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Name of all the columns in the index.
        /// </summary>
        public string[] Columns { get; set; }

        /// <summary>
        /// Directions (Asc or Desc) for all columns in the index.
        /// </summary>
        public IndexDirection[] Directions { get; set; }

        /// <summary>
        /// Whether the index is a unique index.
        /// </summary>
        public bool IsUnique { get; set; }

        /// <summary>
        /// Whether the index is a primary index.
        /// </summary>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Whether the index is a clustered or non-clustered index.
        /// </summary>
        public bool IsClustered { get; set; }

        /// <inheritdoc />
        protected bool Equals(Index other)
        {
            // Lengths are checked first so that the element loops below never index past the end
            // of the shorter array.
            if (Columns.GetLength(0) != other.Columns.GetLength(0))
                return false;

            if (Directions.GetLength(0) != other.Directions.GetLength(0))
                return false;

            // Column order matters: an index on (A, B) is not equal to one on (B, A), because they
            // are compared position by position.
            for (var i = 0; i < Columns.GetLength(0); i++)
            {
                if (!Columns[i].Equals(other.Columns[i]))
                    return false;
            }

            for (var i = 0; i < Directions.GetLength(0); i++)
            {
                if (Directions[i] != other.Directions[i])
                    return false;
            }

            // string.Equals is an ordinal, case-sensitive comparison, so index names that differ
            // only in case are unequal.
            return string.Equals(Name, other.Name) &&
                   IsUnique.Equals(other.IsUnique) &&
                   IsPrimary.Equals(other.IsPrimary) &&
                   IsClustered.Equals(other.IsClustered);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact runtime types must match, so an instance of a derived type never equals a
            // plain Index, even when every property agrees.
            return obj.GetType() == GetType() && Equals((Index)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply-and-xor steps wrap on overflow instead of throwing
                // when the build checks arithmetic.
                var hashCode = Name != null ? Name.GetHashCode() : 0;
                // The arrays are hashed by content, so two indexes that Equals reports as equal
                // hash the same even when they hold separate array instances.
                hashCode = (hashCode * 397) ^ (Columns != null ? GetArrayHashCode(Columns) : 0);
                hashCode = (hashCode * 397) ^ (Directions != null ? GetArrayHashCode(Directions) : 0);
                hashCode = (hashCode * 397) ^ IsUnique.GetHashCode();
                hashCode = (hashCode * 397) ^ IsPrimary.GetHashCode();
                hashCode = (hashCode * 397) ^ IsClustered.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Combines element hashes in order, so the same items in a different order usually give a
        /// different hash. An empty array gives 0, the same as a null array in GetHashCode. For
        /// example, ["A"] gives 0 * 397 ^ hash("A"), which is hash("A").
        /// </summary>
        private static int GetArrayHashCode<T>(T[] items)
        {
            unchecked
            {
                var hash = 0;
                foreach (var item in items)
                    hash = (hash * 397) ^ EqualityComparer<T>.Default.GetHashCode(item);
                return hash;
            }
        }

        public static bool operator ==(Index left, Index right)
        {
            // This resolves to the static object.Equals, which returns true when both sides are
            // null, false when only one is, and otherwise calls the override above.
            return Equals(left, right);
        }

        public static bool operator !=(Index left, Index right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Builds initializer text such as Index { Name= "IX_A", IsUnique = false, Columns = new []
        /// { "A", "B" }, Directions = new [] { IndexDirection.Asc, IndexDirection.Desc }}.
        /// IsPrimary and IsClustered are written only when true, because their default is false.
        /// </summary>
        public string GetCode()
        {
            var builder = new StringBuilder();
            builder.Append("Index { Name= \"");
            builder.Append(Name);
            builder.Append("\", IsUnique = ");
            // bool.ToString gives "True" or "False"; lowering the case makes it a valid C#
            // literal.
            builder.Append(IsUnique.ToString().ToLower());
            if (IsPrimary)
            {
                builder.Append(", IsPrimary = true");
            }
            if (IsClustered)
            {
                builder.Append(", IsClustered = true");
            }

            builder.Append(", Columns = new [] { ");

            var first = true;
            foreach (var column in Columns)
            {
                if (first)
                    first = false;
                else
                {
                    builder.Append(", ");
                }

                builder.Append("\"" + column + "\"");
            }

            builder.Append(" }, Directions = new [] { ");

            first = true;
            foreach (var dir in Directions)
            {
                if (first)
                    first = false;
                else
                {
                    builder.Append(", ");
                }

                builder.Append(dir == IndexDirection.Desc ? "IndexDirection.Desc" : "IndexDirection.Asc");
            }

            // The first brace closes the Directions array and the second closes the object
            // initializer.
            builder.Append(" }}");

            return builder.ToString();
        }

        /// <summary>
        /// IsPrimary is true only for a primary-key index; other key types, such as a unique-key
        /// constraint, map to false.
        /// </summary>
        public static Index Create(Microsoft.SqlServer.Management.Smo.Index index)
        {
            var result = new Index
            {
                Name = index.Name,
                IsUnique = index.IsUnique,
                IsClustered = index.IsClustered,
                IsPrimary = index.IndexKeyType == 
                            Microsoft.SqlServer.Management.Smo.IndexKeyType.DriPrimaryKey
            };
            var cols = new List<string>();
            var directions = new List<IndexDirection>();
            // Each column is added to both lists in the same pass, which keeps Columns and
            // Directions aligned by position.
            foreach (Microsoft.SqlServer.Management.Smo.IndexedColumn col in index.IndexedColumns)
            {
                cols.Add(col.Name);
                directions.Add(col.Descending ? IndexDirection.Desc : IndexDirection.Asc);
            }
            result.Columns = cols.ToArray();
            result.Directions = directions.ToArray();

            return result;
        }
    }

    /// <summary>
    /// A foreign key constraint. Field is the column in the owning table, and refTable and
    /// refColumn name the column it points to.
    /// </summary>
    [DebuggerDisplay("Name = {Name}")]
    public class ForeignKey
    {
        /// <summary>
        /// Name of the foreign key.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Name of the field (/column) containing the foreign key.
        /// </summary>
        public string Field { get; set; }
        /// <summary>
        /// Name of the table containing the referenced column.
        /// </summary>
        public string refTable { get; set; }
        /// <summary>
        /// Name of the referenced column.
        /// </summary>
        public string refColumn { get; set; }
        /// <summary>
        /// Whether the foreign key is checked.
        /// </summary>
        public bool Checked { get; set; }
        /// <summary>
        /// Whether it is configured to have cascading delete.
        /// </summary>
        public bool CascadeOnDelete { get; set; }

        /// <summary>
        /// Whether it is configured to have cascading update.
        /// </summary>
        public bool CascadeOnUpdate { get; set; }

        /// <summary>
        /// Strings start empty rather than null. Because string.Equals treats null and empty as
        /// different, a default key does not equal one whose strings were set to null.
        /// </summary>
        public ForeignKey()
        {
            Name = string.Empty;
            Field = string.Empty;
            refTable = string.Empty;
            refColumn = string.Empty;
            Checked = false;
            CascadeOnDelete = false;
            CascadeOnUpdate = false;
        }

        /// <inheritdoc />
        protected bool Equals(ForeignKey other)
        {
            return string.Equals(Name, other.Name) &&
                   string.Equals(Field, other.Field) &&
                   string.Equals(refTable, other.refTable) &&
                   string.Equals(refColumn, other.refColumn) &&
                   Checked.Equals(other.Checked) &&
                   CascadeOnDelete.Equals(other.CascadeOnDelete) &&
                   CascadeOnUpdate.Equals(other.CascadeOnUpdate);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj.GetType() == GetType() && Equals((ForeignKey)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Name != null ? Name.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (Field != null ? Field.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (refTable != null ? refTable.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (refColumn != null ? refColumn.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Checked.GetHashCode();
                hashCode = (hashCode * 397) ^ CascadeOnDelete.GetHashCode();
                hashCode = (hashCode * 397) ^ CascadeOnUpdate.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(ForeignKey left, ForeignKey right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ForeignKey left, ForeignKey right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Field and refColumn come from the key's first column only, so for a key over several
        /// columns the other column pairs are not recorded. Checked copies IsChecked, and each
        /// cascade flag is true only when its action is Cascade.
        /// </summary>
        public static ForeignKey Create(Microsoft.SqlServer.Management.Smo.ForeignKey key)
        {
            return new ForeignKey
            {
                Name = key.Name,
                CascadeOnDelete = key.DeleteAction ==
                    Microsoft.SqlServer.Management.Smo.ForeignKeyAction.Cascade,
                CascadeOnUpdate = key.UpdateAction ==
                    Microsoft.SqlServer.Management.Smo.ForeignKeyAction.Cascade,
                Checked = key.IsChecked,
                refColumn = key.Columns[0].ReferencedColumn,
                refTable = key.ReferencedTable,
                Field = key.Columns[0].Name
            };
        }

        /// <summary>
        /// Builds text such as ForeignKey { Name= "FK_X", Field = "F", refTable = "T", refColumn =
        /// "C", Checked = true, CascadeOnDelete = false, CascadeOnUpdate = false}. Each append for
        /// a string value begins with the quote that closes the value before it.
        /// </summary>
        public string GetCode()
        {
            var result = new StringBuilder();
            result.Append("ForeignKey { Name= \"");
            result.Append(Name);
            result.Append("\", Field = \"");
            result.Append(Field);
            result.Append("\", refTable = \"" + refTable);
            result.Append("\", refColumn = \"" + refColumn);
            result.Append("\", Checked = " + Checked.ToString().ToLower());
            result.Append(", CascadeOnDelete = " + CascadeOnDelete.ToString().ToLower());
            result.Append(", CascadeOnUpdate = " + CascadeOnUpdate.ToString().ToLower());
            result.Append("}");
            return result.ToString();
        }
    }
}
