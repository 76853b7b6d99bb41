/*
 * Describes the AltairLog table: a GUID primary key, twelve columns, and foreign keys to the
 * Altair and Events tables. GetDefinition creates a new Table on each call and adds no Data rows,
 * so the table has no seed content. Each log row is tied to one Altair row through AltairID and to
 * one Events row through Type.
 */
using Microsoft.SqlServer.Management.Smo;
using System;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class AltairLog : ITableDefinition
    {
        public Table GetDefinition()
        {
            var result = new Table()
            {
                Name = "AltairLog"
            };
            // AltairID references Altair.ID and is flagged CascadeOnDelete, so deleting an Altair
            // row also removes its log rows. Updates to Altair.ID are not cascaded.
            result.ForeignKeys.Add(new ForeignKey()
            {
                Name = "FK_AltairLog_Altair",
                Field = "AltairID",
                refTable = "Altair",
                refColumn = "ID",
                Checked = true,
                CascadeOnDelete = true,
                CascadeOnUpdate = false
            });
            // Type references Events.ID with no cascade in either direction. While the key is
            // checked, an Events row that log rows still point to cannot be deleted. Type is
            // BigInt, and SQL Server requires Events.ID to have the same type for the key to be
            // created.
            result.ForeignKeys.Add(new ForeignKey()
            {
                Name = "FK_AltairLog_Events",
                Field = "Type",
                refTable = "Events",
                refColumn = "ID",
                Checked = true,
                CascadeOnDelete = false,
                CascadeOnUpdate = false
            });
            // The clustered primary key on ID is the only index. Nothing here supports lookups by
            // AltairID, TimeStamp or GasNumber.
            result.Indexes.Add(new Index()
            {
                Name = "PK_AltairLog",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new string[] { "ID" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });
           
            result.Columns.Add(new Column()
            {
                Name = "ID",
                DbType = SqlDataType.UniqueIdentifier,
                MaxLength = 16,
                Precision = 0,
                Scale = 0
            });
            result.Columns.Add(new Column()
            {
                Name = "AltairID",
                DbType = SqlDataType.UniqueIdentifier,
                MaxLength = 16,
                Precision = 0,
                Scale = 0
            });
            // SQL Server datetime, precision 23 and scale 3, stores time to about 3.33 ms.
            // Timestamps closer together than that can round to the same value.
            result.Columns.Add(new Column()
            {
                Name = "TimeStamp",
                DbType = SqlDataType.DateTime,
                MaxLength = 8,
                Precision = 23,
                Scale = 3
            });
            result.Columns.Add(new Column()
            {
                Name = "Type",
                DbType = SqlDataType.BigInt,
                MaxLength = 8,
                Precision = 19,
                Scale = 0
            });
            result.Columns.Add(new Column()
            {
                Name = "Confirmed",
                DbType = SqlDataType.Bit,
                MaxLength = 1,
                Precision = 1,
                Scale = 0
            });
            result.Columns.Add(new Column()
            {
                Name = "Ended",
                DbType = SqlDataType.Bit,
                MaxLength = 1,
                Precision = 1,
                Scale = 0
            });
            result.Columns.Add(new Column()
            {
                Name = "Serverity",
                DbType = SqlDataType.Int,
                MaxLength = 4,
                Precision = 10,
                Scale = 0
            });
            // GasNumber is a plain Int with no foreign key. AltairGasSetting.GasNumber has only a
            // non-unique index, so the schema does not tie a log entry to a single gas setting
            // row.
            result.Columns.Add(new Column()
            {
                Name = "GasNumber",
                DbType = SqlDataType.Int,
                MaxLength = 4,
                Precision = 10,
                Scale = 0
            });
            result.Columns.Add(new Column()
            {
                Name = "Value",
                DbType = SqlDataType.Int,
                MaxLength = 4,
                Precision = 10,
                Scale = 0
            });
            result.Columns.Add(new Column()
            {
                Name = "Username",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            result.Columns.Add(new Column()
            {
                Name = "AlarmState",
                DbType = SqlDataType.BigInt,
                MaxLength = 8,
                Precision = 19,
                Scale = 0
            });
            result.Columns.Add(new Column()
            {
                Name = "ConfirmedState",
                DbType = SqlDataType.BigInt,
                MaxLength = 8,
                Precision = 19,
                Scale = 0
            });
            return result;
        }
    }
}
