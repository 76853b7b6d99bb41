/*
 * Describes the IncidentData table, which holds an incident's details: numbers, section, keywords,
 * comments, location fields and dates. Its primary key ID is also its foreign key to Incident.ID,
 * so each incident has at most one IncidentData row, and that row shares the incident's GUID.
 * Deleting the incident cascades to this row. The text columns fall into two groups:
 * SQL_Latin1_General_CP1_CI_AS columns, mostly nullable, and four address columns that use
 * Latin1_General_CI_AS with a named empty-string default.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class IncidentData : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "IncidentData" };
            // Checked is false here, while the keys in LogSub, IncidentProtoBuf and
            // G1ResourceAssignment set it to true. CascadeOnDelete removes this row together with
            // its incident. Updates to Incident.ID are not cascaded.
            retTable.ForeignKeys.Add(new ForeignKey
            {
                Name = "FK_IncidentData_Incident",
                Field = "ID",
                refTable = "Incident",
                refColumn = "ID",
                Checked = false,
                CascadeOnDelete = true,
                CascadeOnUpdate = false
            });
            retTable.Indexes.Add(new Index
            {
                Name = "PK_IncidentData",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            // IncidentNumber is the only text column that is neither nullable nor given a default,
            // so every insert has to supply it.
            retTable.Columns.Add(new Column
            {
                Name = "IncidentNumber",
                DbType = SqlDataType.NVarChar,
                MaxLength = 50,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "CommandCenterNumber",
                DbType = SqlDataType.NVarChar,
                MaxLength = 50,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "Section",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // AlarmKeywords and Comments are NVarCharMax, reported with a MaxLength of -1, so this
            // definition does not cap their length, unlike the 50 and 250 limits on the other text
            // fields.
            retTable.Columns.Add(new Column
            {
                Name = "AlarmKeywords",
                DbType = SqlDataType.NVarCharMax,
                MaxLength = -1,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "Comments",
                DbType = SqlDataType.NVarCharMax,
                MaxLength = -1,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "FDID",
                DbType = SqlDataType.NVarChar,
                MaxLength = 50,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "State",
                DbType = SqlDataType.NVarChar,
                MaxLength = 50,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // Date is a nullable datetime separate from the TimeStamp column above, so a row can
            // carry an incident date or none.
            retTable.Columns.Add(new Column { Name = "Date", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            retTable.Columns.Add(new Column
            {
                Name = "Station",
                DbType = SqlDataType.NVarChar,
                MaxLength = 50,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "Exposure",
                DbType = SqlDataType.NVarChar,
                MaxLength = 50,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // ZipCode, Address, AddressName and Location switch to Latin1_General_CI_AS. In SQL
            // Server, comparing or joining these columns with the SQL_Latin1_General_CP1_CI_AS
            // columns in one expression can raise a collation conflict unless a COLLATE clause is
            // given.
            retTable.Columns.Add(new Column
            {
                Name = "ZipCode",
                DbType = SqlDataType.NVarChar,
                MaxLength = 30,
                Precision = 0,
                Scale = 0,
                Collation = "Latin1_General_CI_AS",
                HasDefault = true,
                Default = "",
                DefaultName = "DF_IncidentData_ZipCode"
            });
            // Like ZipCode, each of these columns has an empty-string default with its own
            // constraint, named DF_IncidentData_ followed by the column name. A new row that omits
            // them stores an empty string instead of leaving the column unset.
            retTable.Columns.Add(new Column
            {
                Name = "Address",
                DbType = SqlDataType.NVarChar,
                MaxLength = 150,
                Precision = 0,
                Scale = 0,
                Collation = "Latin1_General_CI_AS",
                HasDefault = true,
                Default = "",
                DefaultName = "DF_IncidentData_Address"
            });
            retTable.Columns.Add(new Column
            {
                Name = "AddressName",
                DbType = SqlDataType.NVarChar,
                MaxLength = 150,
                Precision = 0,
                Scale = 0,
                Collation = "Latin1_General_CI_AS",
                HasDefault = true,
                Default = "",
                DefaultName = "DF_IncidentData_AddressName"
            });
            retTable.Columns.Add(new Column
            {
                Name = "Location",
                DbType = SqlDataType.NVarChar,
                MaxLength = 150,
                Precision = 0,
                Scale = 0,
                Collation = "Latin1_General_CI_AS",
                HasDefault = true,
                Default = "",
                DefaultName = "DF_IncidentData_Location"
            });

            return retTable;
        }
    }
}
