/*
 * Describes AlphaScout, the widest of these tables: one row per scout, holding its identifiers,
 * its firmware and software versions and a set of paired time and pressure columns. GetDefinition
 * links each row to an Incident and to an AlphaBase and adds a non-unique index on
 * AlphaScoutSystemID beside the clustered primary key on ID. It then returns the Table. Rows of
 * AlphaScoutLog and Altair refer back to ID in this table.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class AlphaScout : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table() { Name = "AlphaScout" };

            // This key does not cascade, so an AlphaBase row cannot be deleted directly while
            // scouts still reference it. A cascade here would give Incident two cascade paths to
            // AlphaScout, one direct and one through AlphaBase, and SQL Server refuses that when
            // it creates the constraint.
            table.ForeignKeys.Add(new ForeignKey() { Name = "FK_AlphaScout_AlphaBase", Field = "AlphaBaseID", refTable = "AlphaBase", refColumn = "ID", Checked = true, CascadeOnDelete = false, CascadeOnUpdate = false });
            // Deleting an Incident removes its scouts here and, through them, their AlphaScoutLog
            // rows.
            table.ForeignKeys.Add(new ForeignKey() { Name = "FK_AlphaScout_Incident", Field = "IncidentID", refTable = "Incident", refColumn = "ID", Checked = true, CascadeOnDelete = true, CascadeOnUpdate = false });
            // This second index is non-unique, so several rows may share one AlphaScoutSystemID
            // while lookups by that ID still go through an index.
            table.Indexes.Add(new Index()
            {
                Name = "IX_AlphaScout",
                IsUnique = false,

                Columns = new string[] { "AlphaScoutSystemID" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });
            table.Indexes.Add(new Index()
            {
                Name = "PK_AlphaScout",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,

                Columns = new string[] { "ID" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });

            table.Columns.Add(new Column() { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            table.Columns.Add(new Column() { Name = "IncidentID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // SerialNumber is an int here, whereas AlphaBase stores its serial number as
            // nvarchar(50).
            table.Columns.Add(new Column() { Name = "SerialNumber", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "NodeID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            table.Columns.Add(new Column() { Name = "AlphaBaseID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            table.Columns.Add(new Column() { Name = "AlphaScoutSystemID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // numeric(18,2) holds up to 16 digits before the point and 2 after, so 300.25 keeps
            // both decimals and 300.257 rounds to 300.26. The 9 bytes are SQL Server's storage
            // size for precision 10 to 19.
            table.Columns.Add(new Column() { Name = "MaxPressure", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            // The time columns are the only ones in this table marked Nullable = true, so a row
            // can be stored without a value for any of these times. The pressure column beside
            // each time does not set Nullable.
            table.Columns.Add(new Column() { Name = "LoginAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            table.Columns.Add(new Column() { Name = "LoginPressure", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            table.Columns.Add(new Column() { Name = "StartBreathingAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            table.Columns.Add(new Column() { Name = "StartBreatingPressure", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            table.Columns.Add(new Column() { Name = "OneThirdAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            table.Columns.Add(new Column() { Name = "OneThirdPressure", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            table.Columns.Add(new Column() { Name = "TwoThirdAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            table.Columns.Add(new Column() { Name = "TwoThirdPressure", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            table.Columns.Add(new Column() { Name = "LogoutAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            table.Columns.Add(new Column() { Name = "LogoutPressure", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            table.Columns.Add(new Column() { Name = "StartedAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            table.Columns.Add(new Column() { Name = "StartedPressure", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            table.Columns.Add(new Column() { Name = "FinishedAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            table.Columns.Add(new Column() { Name = "FinishedPressure", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            table.Columns.Add(new Column() { Name = "WayHomeAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            table.Columns.Add(new Column() { Name = "WayHomePressure", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            // FireFighterName uses the same case-insensitive collation as the text columns of
            // AlphaBase, so comparisons between them need no COLLATE clause.
            table.Columns.Add(new Column() { Name = "FireFighterName", DbType = SqlDataType.NVarChar, MaxLength = 250, Precision = 0, Scale = 0, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            table.Columns.Add(new Column() { Name = "IsVirtual", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
            // Each of these int columns takes 4 bytes with precision 10 and holds values from
            // -2,147,483,648 to 2,147,483,647.
            table.Columns.Add(new Column() { Name = "IcmFunction", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "PreferredBase", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "RadioModule", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "SoftwareMajor", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "SoftwareMinor", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "FirmwareMajor", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "FirmwareMinor", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "AlphaMitterID", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });

            return table;
        }
    }
}
