/*
 * Describes the BottleSetting table and seeds it with 23 rows, each linked through
 * BottleStandardID to one of three BottleStandard rows. GetDefinition creates a new Table on each
 * call and marks it with RequiresRecreation. It then adds one foreign key, the clustered primary
 * key and seven columns, followed by the rows as semicolon-separated strings in column order.
 * Because the foreign key is checked, BottleStandard rows ...0001 to ...0003 have to exist before
 * these rows can be inserted.
 */
using Microsoft.SqlServer.Management.Smo;
using System;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class BottleSetting : ITableDefinition
    {
        public Table GetDefinition()
        {
            // RequiresRecreation is set explicitly here. The AltairGasSetting and AltairLog
            // definitions leave it unset.
            var result = new Table()
            {
                Name = "BottleSetting",
                RequiresRecreation = true
            };
            // Neither deletes nor updates cascade. While the key is checked, a BottleStandard row
            // that any bottle row still references cannot be deleted.
            result.ForeignKeys.Add(new ForeignKey()
            {
                Name = "FK_BottleSetting_BottleStandard",
                Field = "BottleStandardID",
                refTable = "BottleStandard",
                refColumn = "ID",
                Checked = true,
                CascadeOnDelete = false,
                CascadeOnUpdate = false
            });

            // The primary key is clustered on ID. The seed IDs count up in hex from ...0001 to
            // ...0017.
            result.Indexes.Add(new Index()
            {
                Name = "PK_BottleDefault",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new string[] { "ID" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });

            // No default is declared for ID, so each inserted row supplies its own GUID, as every
            // seed row does in its first field.
            result.Columns.Add(new Column()
            {
                Name = "ID",
                DbType = SqlDataType.UniqueIdentifier,
                MaxLength = 16,
                Precision = 0,
                Scale = 0
            });
            // The seed only uses three values here: 7 rows reference ...0001, 8 reference ...0002
            // and 8 reference ...0003.
            result.Columns.Add(new Column()
            {
                Name = "BottleStandardID",
                DbType = SqlDataType.UniqueIdentifier,
                MaxLength = 16,
                Precision = 0,
                Scale = 0
            });
            result.Columns.Add(new Column()
            {
                Name = "Description",
                DbType = SqlDataType.NVarChar,
                MaxLength = 128,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS",
                HasDefault = true,
                Default = "",
                DefaultName = "DF_BottleDefault_Description"
            });
            // Decimal(18,2) takes 9 bytes and keeps two digits after the point. This matches seed
            // values such as 4351.00 and 72.50; any extra digits are rounded to two places.
            result.Columns.Add(new Column()
            {
                Name = "Pressure",
                DbType = SqlDataType.Decimal,
                MaxLength = 9,
                Precision = 18,
                Scale = 2
            });
            result.Columns.Add(new Column()
            {
                Name = "PressureDrop",
                DbType = SqlDataType.Decimal,
                MaxLength = 9,
                Precision = 18,
                Scale = 2
            });
            // IsDefault has no declared default and no uniqueness rule. The seed marks exactly one
            // row True per standard: ...0004 for standard 1, ...000a for standard 2 and ...000f
            // for standard 3. Nothing in the schema stops a second True row for the same standard.
            result.Columns.Add(new Column()
            {
                Name = "IsDefault",
                DbType = SqlDataType.Bit,
                MaxLength = 1,
                Precision = 1,
                Scale = 0
            });
            // For standard 1 rows the value is 797.70, except row ...0007, which has 145.00. Every
            // row of standards 2 and 3 has 200.00.
            result.Columns.Add(new Column()
            {
                Name = "PressureZero",
                DbType = SqlDataType.Decimal,
                MaxLength = 9,
                Precision = 18,
                Scale = 2
            });
            // The fields are, in order:
            // ID;BottleStandardID;Description;Pressure;PressureDrop;IsDefault;PressureZero. Fields
            // are separated by semicolons, which lets descriptions such as 2 x 6,8l contain
            // commas. Numbers use a dot as the decimal point.
            result.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001;2 x 6,8l;4351.00;72.50;False;797.70");
            result.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000001;2 x 4l;2901.00;130.50;False;797.70");
            result.Data.Add("00000000-0000-0000-0000-000000000003;00000000-0000-0000-0000-000000000001;1 x 6l;4351.00;174.00;False;797.70");
            result.Data.Add("00000000-0000-0000-0000-000000000004;00000000-0000-0000-0000-000000000001;1 x 6,8l;4351.00;145.00;True;797.70");
            result.Data.Add("00000000-0000-0000-0000-000000000005;00000000-0000-0000-0000-000000000001;1 x 9l;2901.00;116.00;False;797.70");
            result.Data.Add("00000000-0000-0000-0000-000000000006;00000000-0000-0000-0000-000000000001;2 x 6l;4351.00;87.00;False;797.70");
            result.Data.Add("00000000-0000-0000-0000-000000000007;00000000-0000-0000-0000-000000000001;Air Elite;1450.00;34.80;False;145.00");
            // Standards 2 and 3 list the same eight pressure and duration combinations: 2216 and
            // 3000, three at 4500 and three at 5500. PressureDrop differs between them; for
            // example, 4500 PSI for 30 minutes is 359.00 under standard 2 (...000a) and 144.00
            // under standard 3 (...000f).
            result.Data.Add("00000000-0000-0000-0000-000000000008;00000000-0000-0000-0000-000000000002;2216 PSI, 30 Minute Cylinder, (NFPA rate);2216.00;168.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-000000000009;00000000-0000-0000-0000-000000000002;3000 PSI, 30 Minute Plus Cylinder, (NFPA rate);3000.00;175.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-00000000000a;00000000-0000-0000-0000-000000000002;4500 PSI, 30 Minute Cylinder, (NFPA rate);4500.00;359.00;True;200.00");
            result.Data.Add("00000000-0000-0000-0000-00000000000b;00000000-0000-0000-0000-000000000002;4500 PSI, 45 Minute Cylinder, (NFPA rate);4500.00;239.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-00000000000c;00000000-0000-0000-0000-000000000002;4500 PSI, 60 Minute Cylinder, (NFPA rate);4500.00;180.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-00000000000d;00000000-0000-0000-0000-000000000003;2216 PSI, 30 Minute Cylinder (NIOSH rate);2216.00;68.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-00000000000e;00000000-0000-0000-0000-000000000003;3000 PSI, 30 Minute Plus Cylinder (NIOSH rate);3000.00;70.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-00000000000f;00000000-0000-0000-0000-000000000003;4500 PSI, 30 Minute Cylinder (NIOSH rate);4500.00;144.00;True;200.00");
            result.Data.Add("00000000-0000-0000-0000-000000000010;00000000-0000-0000-0000-000000000003;4500 PSI, 45 Minute Cylinder (NIOSH rate);4500.00;96.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-000000000011;00000000-0000-0000-0000-000000000003;4500 PSI, 60 Minute Cylinder (NIOSH rate);4500.00;72.00;False;200.00");
            // Rows ...0012 to ...0017 add the 5500 entries after all the 4500 ones. As a result,
            // the IDs of each standard are split into two separate runs.
            result.Data.Add("00000000-0000-0000-0000-000000000012;00000000-0000-0000-0000-000000000002;5500 PSI, 60 Minute Cylinder, (NFPA rate);5500.00;220.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-000000000013;00000000-0000-0000-0000-000000000002;5500 PSI, 45 Minute Cylinder, (NFPA rate);5500.00;295.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-000000000014;00000000-0000-0000-0000-000000000002;5500 PSI, 30 Minute Cylinder, (NFPA rate);5500.00;424.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-000000000015;00000000-0000-0000-0000-000000000003;5500 PSI, 60 Minute Cylinder, (NIOSH rate);5500.00;88.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-000000000016;00000000-0000-0000-0000-000000000003;5500 PSI, 45 Minute Cylinder, (NIOSH rate);5500.00;118.00;False;200.00");
            result.Data.Add("00000000-0000-0000-0000-000000000017;00000000-0000-0000-0000-000000000003;5500 PSI, 30 Minute Cylinder, (NIOSH rate);5500.00;177.00;False;200.00");

            // A new object is returned with all 23 seed rows. Nothing is kept between calls.
            return result;
        }
    }
}
