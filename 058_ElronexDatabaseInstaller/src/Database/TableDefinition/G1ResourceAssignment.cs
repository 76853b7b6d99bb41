/*
 * Describes the G1ResourceAssignment table: a GUID primary key, an optional link to a G1Department
 * row, a nullable Type code and two text columns. GetDefinition builds a new Table on every call.
 * It registers the foreign key and the clustered key before the columns they name, and it adds no
 * seed rows.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class G1ResourceAssignment : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "G1ResourceAssignment" };
            // When DepartmentID is set, it must match an ID in G1Department. The column is
            // nullable, so an assignment can also have no department. Deletes and updates on the
            // department are not cascaded, so the key does not remove or change rows here that
            // still reference a department.
            retTable.ForeignKeys.Add(new ForeignKey
            {
                Name = "FK_G1Resource_G1Department",
                Field = "DepartmentID",
                refTable = "G1Department",
                refColumn = "ID",
                Checked = true,
                CascadeOnDelete = false,
                CascadeOnUpdate = false
            });
            retTable.Indexes.Add(new Index
            {
                Name = "PK_G1ResourceAssignment",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column { Name = "DepartmentID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0, Nullable = true });
            retTable.Columns.Add(new Column
            {
                Name = "Type",
                DbType = SqlDataType.Int,
                MaxLength = 4,
                Precision = 10,
                Scale = 0,
                Nullable = true,
            });
            // SeatNumber is nullable, while Identifier below is not flagged Nullable. Both have a
            // MaxLength of 140 and use the same case-insensitive collation.
            retTable.Columns.Add(new Column
            {
                Name = "SeatNumber",
                DbType = SqlDataType.NVarChar,
                MaxLength = 140,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "Identifier",
                DbType = SqlDataType.NVarChar,
                MaxLength = 140,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });

            return retTable;
        }
    }
}
