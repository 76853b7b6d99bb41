/*
 * Builds an in-memory description of the AltairGasSetting table and seeds it with 109 fixed rows.
 * GetDefinition, the only member, creates a new Table on every call. It adds two indexes, then
 * twelve columns, then the seed rows as semicolon-separated strings whose fields line up, in
 * order, with the columns. No field or static state is kept between calls, so each caller gets its
 * own object and can change it without affecting later calls.
 */
using Microsoft.SqlServer.Management.Smo;
using System;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class AltairGasSetting : ITableDefinition
    {
        /// <summary>
        /// The order in which columns are added here is the order the Data strings below are
        /// written in. Adding, removing or reordering a column leaves all 109 twelve-field rows out
        /// of step with the column list.
        /// </summary>
        public Table GetDefinition()
        {
            var result = new Table()
            {
                Name = "AltairGasSetting"
            };
            // This index is not unique, so the schema allows repeated GasNumber values. The seed
            // rows still happen to use each value from 1 to 109 exactly once.
            result.Indexes.Add(new Index()
            {
                Name = "IX_AltairGasSetting",
                IsUnique = false,
                Columns = new string[] { "GasNumber" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });
            // This is the primary key, clustered on the GUID ID. The seed IDs count up in hex from
            // ...0001 to ...006d, in the same order the rows are added.
            result.Indexes.Add(new Index()
            {
                Name = "PK_AltairGasSettings",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new string[] { "ID" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });
            // No default is declared for ID, so each row has to supply its own GUID. Every seed
            // row does this in its first field.
            result.Columns.Add(new Column()
            {
                Name = "ID",
                DbType = SqlDataType.UniqueIdentifier,
                MaxLength = 16,
                Precision = 0,
                Scale = 0
            });
            // The text columns use SQL_Latin1_General_CP1_CI_AS, a case-insensitive,
            // accent-sensitive collation, so SQL comparisons on them ignore letter case. The
            // second field of each seed row holds a full gas name such as Carbon Monoxide.
            result.Columns.Add(new Column()
            {
                Name = "SensorName",
                DbType = SqlDataType.NVarChar,
                MaxLength = 20,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // The third field of each seed row goes here, holding a formula or short tag such as
            // CO, C9H20, VOC or Comb.
            result.Columns.Add(new Column()
            {
                Name = "ShortName",
                DbType = SqlDataType.NVarChar,
                MaxLength = 10,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // The fourth field of each seed row, which holds a sensor family label. Several
            // labels, such as EC 20mm and EC 20 mm, differ only in spacing, and the collation does
            // not treat them as equal.
            result.Columns.Add(new Column()
            {
                Name = "GasType",
                DbType = SqlDataType.NVarChar,
                MaxLength = 20,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // RangeMin is the only one of the two range columns with a named default of 0. Every
            // seed row gives 0 here explicitly anyway.
            result.Columns.Add(new Column()
            {
                Name = "RangeMin",
                DbType = SqlDataType.Int,
                MaxLength = 4,
                Precision = 10,
                Scale = 0,
                HasDefault = true,
                Default = "0",
                DefaultName = "DF_AltairGasSettings_RangeMin"
            });
            // No default is declared for RangeMax, so each row carries its own. In the seed the
            // limit varies with the unit as well as the gas: most Carbon Monoxide rows end at
            // 2000, but those with GasNumber 91 and 92 end at 10000. The combustible rows end at 5
            // when the unit is %Vol and at 100 when it is %LEL.
            result.Columns.Add(new Column()
            {
                Name = "RangeMax",
                DbType = SqlDataType.Int,
                MaxLength = 4,
                Precision = 10,
                Scale = 0
            });
            // The unit string is spelled in several ways in the seed: ppm, mg/m3, %Vol, %LEL and
            // %vol. Under the case-insensitive collation, %Vol and %vol compare as equal in SQL.
            result.Columns.Add(new Column()
            {
                Name = "GasDimension",
                DbType = SqlDataType.NVarChar,
                MaxLength = 10,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // The seed values run from 1 to 109 with no gaps or repeats, but they do not follow ID
            // order. For example, ID ...0001 carries 93 while ID ...0042 carries 1.
            result.Columns.Add(new Column()
            {
                Name = "GasNumber",
                DbType = SqlDataType.Int,
                MaxLength = 4,
                Precision = 10,
                Scale = 0
            });
            // This SmallInt defaults to 0, and the seed only uses 0, 1 or 2. Rows for the same gas
            // can differ by unit: Methane %LEL rows use 0, while Methane 5 %Vol rows use 2.
            result.Columns.Add(new Column()
            {
                Name = "Decimals",
                DbType = SqlDataType.SmallInt,
                MaxLength = 2,
                Precision = 5,
                Scale = 0,
                HasDefault = true,
                Default = "0",
                DefaultName = "DF_AltairGasSettings_Decimals"
            });
            // Float with precision 53 is SQL Server's 8-byte double, and it defaults to 1. In the
            // seed, every mg/m3 row has a value other than 1, ranging from 0.708 to 2.95, and
            // every other row has 1. For example, every Carbon Monoxide mg/m3 row uses 1.165.
            result.Columns.Add(new Column()
            {
                Name = "Multiplier",
                DbType = SqlDataType.Float,
                MaxLength = 8,
                Precision = 53,
                Scale = 0,
                HasDefault = true,
                Default = "1",
                DefaultName = "DF_AltairGasSettings_Mulitplier"
            });
            // No default is declared for IsActive. Every seed row sets it, always as the text
            // True.
            result.Columns.Add(new Column()
            {
                Name = "IsActive",
                DbType = SqlDataType.Bit,
                MaxLength = 1,
                Precision = 1,
                Scale = 0
            });
            // DatasetVersion defaults to 0. Six seed rows carry 1 instead: IDs ...001d, ...003e,
            // ...0059 and ...0067 to ...0069.
            result.Columns.Add(new Column()
            {
                Name = "DatasetVersion",
                DbType = SqlDataType.SmallInt,
                MaxLength = 2,
                Precision = 5,
                Scale = 0,
                HasDefault = true,
                Default = "0",
                DefaultName = "DF_AltairGasSettings_DatasetVersion"
            });
            // Each string's fields are, in order:
            // ID;SensorName;ShortName;GasType;RangeMin;RangeMax;GasDimension;GasNumber;Decimals;Multiplier;IsActive;DatasetVersion.
            // Decimals are written with a dot (1.165), and booleans are written as True or False.
            // Rows for the same gas usually come in pairs with consecutive GasNumbers, one per
            // unit, such as 93 for ppm and 94 for mg/m3.
            result.Data.Add("00000000-0000-0000-0000-000000000001;Carbon Monoxide;CO;XCell Dual Tox;0;2000;ppm;93;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000002;Carbon Monoxide;CO;XCell Dual Tox;0;2000;mg/m3;94;0;1.165;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000003;Nitrogen Dioxide;NO2;XCell Dual Tox;0;50;ppm;95;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000004;Nitrogen Dioxide;NO2;XCell Dual Tox;0;50;mg/m3;96;1;1.913;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000005;Sulfur Dioxide;SO2;XCell Dual Tox;0;20;ppm;97;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000006;Sulfur Dioxide;SO2;XCell Dual Tox;0;20;mg/m3;98;1;2.665;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000007;Carbon Dioxide;CO2;MCIR;0;50;%Vol;49;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000008;Nonane;C9H20;CH-D3;0;5;%Vol;50;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000009;Nonane;C9H20;CH-D3;0;100;%LEL;51;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000000a;Carbon Monoxide;CO;EC 20mm;0;2000;ppm;52;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000000b;Carbon Monoxide;CO;EC 20mm;0;2000;mg/m3;53;0;1.165;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000000c;Propane;C3H8;MCIR;0;3;%Vol;54;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000000d;Butane;C4H10;MCIR;0;3;%Vol;55;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000000e;Combustible;Comb;XCell Comb;0;5;%Vol;56;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000000f;Combustible;Comb;XCell Comb;0;100;%LEL;57;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000010;Methane;CH4;XCell Comb;0;5;%Vol;58;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000011;Methane;CH4;XCell Comb;0;100;%LEL;59;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000012;Propane;C3H8;XCell Comb;0;5;%Vol;60;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000013;Propane;C3H8;XCell Comb;0;100;%LEL;61;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000014;Butane;C4H10;XCell Comb;0;5;%Vol;62;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000015;Butane;C4H10;XCell Comb;0;100;%LEL;63;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000016;Pentane;Comb;XCell Comb;0;5;%Vol;64;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000017;Pentane;Comb;XCell Comb;0;100;%LEL;65;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000018;Hydrogen;H2;XCell Comb;0;5;%Vol;66;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000019;Hydrogen;H2;XCell Comb;0;100;%LEL;67;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000001a;Nonane;C9H20;XCell Comb;0;5;%Vol;68;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000001b;Nonane;C9H20;XCell Comb;0;100;%LEL;69;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000001c;Carbon Monoxide;CO;XCell Dual Tox;0;2000;ppm;70;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000001d;Carbon Monoxide;CO;XCell Dual Tox;0;2000;mg/m3;71;0;1.165;True;1");
            result.Data.Add("00000000-0000-0000-0000-00000000001e;Hydrogen Sulfide;H2S;XCell Dual Tox;0;200;ppm;72;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000001f;Hydrogen Sulfide;H2S;XCell Dual Tox;0;200;mg/m3;73;0;1.418;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000020;Oxygen;O2;XCell;0;30;%Vol;74;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000021;Sulfur Dioxide;SO2;XCell;0;20;ppm;75;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000022;Sulfur Dioxide;SO2;XCell;0;20;mg/m3;76;1;2.665;True;0");
            // Rows ...0023 to ...002d take GasNumber 38 to 48, one range per gas and unit.
            // Methane, Propane and Butane each get three entries: 100 %LEL, 25 %Vol and 100 %Vol.
            result.Data.Add("00000000-0000-0000-0000-000000000023;Methane;CH4;MCIR;0;100;%LEL;38;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000024;Methane;CH4;MCIR;0;25;%Vol;39;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000025;Methane;CH4;MCIR;0;100;%Vol;40;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000026;Propane;C3H8;MCIR;0;100;%LEL;41;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000027;Propane;C3H8;MCIR;0;25;%Vol;42;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000028;Propane;C3H8;MCIR;0;100;%Vol;43;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000029;Butane;C4H10;MCIR;0;100;%LEL;44;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000002a;Butane;C4H10;MCIR;0;25;%Vol;45;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000002b;Butane;C4H10;MCIR;0;100;%Vol;46;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000002c;Carbon Dioxide;CO2;MCIR;0;5;%Vol;47;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000002d;Carbon Dioxide;CO2;MCIR;0;10;%Vol;48;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000002e;Hydrogen Sulfide;H2S;XCell;0;200;mg/m3;84;0;1.418;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000002f;Nitric Oxide;NO;EC 20 mm;0;200;ppm;85;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000030;Nitric Oxide;NO;EC 20 mm;0;200;mg/m3;86;0;1.248;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000031;Hydrogen Cyanide;HCN;EC 20 mm;0;100;ppm;87;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000032;Hydrogen Cyanide;HCN;EC 20 mm;0;100;mg/m3;88;1;1.124;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000033;Hydrogen Cyanide;HCN;EC 20 mm;0;100;ppm;89;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000034;Hydrogen Cyandie;HCN;EC 20 mm;0;100;mg/m3;90;1;1.124;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000035;Hydrogen Sulfide;H2S;XCell Dual Tox;0;200;ppm;99;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000036;Hydrogen Sulfide;H2S;XCell Dual Tox;0;200;mg/m3;100;0;1.418;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000037;Hydrogen Sulfide;H2S;XCell Dual Tox;0;100;ppm;101;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000038;Hydrogen Sulfide;H2S;XCell Dual Tox;0;100;mg/m3;102;1;1.418;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000039;Carbon Monoxide;CO;XCell;0;2000;ppm;77;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000003a;Carbon Monoxide;CO;XCell;0;2000;mg/m3;78;0;1.165;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000003b;Chlorine;Cl2;XCell;0;10;ppm;79;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000003c;Chlorine;Cl2;XCell;0;10;mg/m3;80;1;2.95;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000003d;Ammonia;NH3;XCell;0;100;ppm;81;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000003e;Ammonia;NH3;XCell;0;100;mg/m3;82;1;0.708;True;1");
            result.Data.Add("00000000-0000-0000-0000-00000000003f;Hydrogen Sulfide;H2S;XCell;0;200;ppm;83;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000040;Carbon Monoxide;CO;XCell;0;10000;ppm;91;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000041;Carbon Monoxide;CO;XCell;0;10000;mg/m3;92;0;1.165;True;0");
            // Rows ...0042 to ...0066 hold GasNumber 1 to 37 in order, even though they appear
            // after higher numbers in the list.
            result.Data.Add("00000000-0000-0000-0000-000000000042;Combustible;Comb;CH-D3;0;5;%Vol;1;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000043;Combustible;Comb;CH-D3;0;100;%LEL;2;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000044;Methane;CH4;CH-D3;0;5;%Vol;3;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000045;Methane;CH4;CH-D3;0;100;%LEL;4;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000046;Propane;C3H8;CH-D3;0;5;%Vol;5;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000047;Propane;C3H8;CH-D3;0;100;%LEL;6;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000048;Butane;C4H10;CH-D3;0;5;%Vol;7;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000049;Butane;C4H10;CH-D3;0;100;%LEL;8;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000004a;Pentane;C5H12;CH-D3;0;5;%Vol;9;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000004b;Pentane;C5H12;CH-D3;0;100;%LEL;10;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000004c;Hydrogen;H2;CH-D3;0;5;%Vol;11;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000004d;Hydrogen;H2;CH-D3;0;100;%LEL;12;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000004e;Oxygen;O2;EC 20mm;0;25;%Vol;13;1;1;True;0");
            // Within this block, Carbon Monoxide ranges end at 1000 instead of the 2000 used in
            // the other blocks. Their mg/m3 row, ...005b, still uses 1.165.
            result.Data.Add("00000000-0000-0000-0000-00000000004f;Carbon Monoxide;CO;Dual Tox D2;0;1000;ppm;14;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000050;Hydrogen Sulfide;H2S;Dual Tox D2;0;200;ppm;15;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000051;Sulfur Dioxide;SO2;D2;0;20;ppm;16;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000052;Chlorine;Cl2;D2;0;20;ppm;17;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000053;Sulfur Dioxide;SO2;EC 20mm;0;20;ppm;18;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000054;Chlorine;Cl2;EC 20mm;0;20;ppm;19;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000055;Nitrogen Dioxide;NO2;EC 20mm;0;20;ppm;20;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000056;Ammonia;NH3;EC 20mm;0;100;ppm;21;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000057;Phosphine;PH3;EC 20mm;0;5;ppm;22;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000058;Hydrogen Cyanide;HCN;EC 20mm;0;100;ppm;23;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000059;Chlorine Dioxide;ClO2;EC 20mm;0;1;ppm;24;2;1;True;1");
            result.Data.Add("00000000-0000-0000-0000-00000000005a;Ozone;O3;EC 20mm;0;10;ppm;25;2;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000005b;Carbon Monoxide;CO;Dual Tox D2;0;1000;mg/m3;26;0;1.165;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000005c;Hydrogen Sulfide;H2S;Dual Tox D2;0;200;mg/m3;27;0;1.418;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000005d;Sulfur Dioxide;SO2;D2;0;20;mg/m3;28;1;2.665;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000005e;Chlorine;Cl2;D2;0;20;mg/m3;29;1;2.95;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000005f;Sulfur Dioxide;SO2;EC 20mm;0;20;mg/m3;30;1;2.665;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000060;Chlorine;Cl2;EC 20mm;0;20;mg/m3;31;1;2.95;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000061;Nitrogen Dioxide;NO2;EC 20mm;0;20;mg/m3;32;1;1.916;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000062;Ammonia;NH3;EC 20mm;0;100;mg/m3;33;0;0.708;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000063;Phosphine;PH3;EC 20mm;0;5;mg/m3;34;2;1.414;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000064;Hydrogen Cyanide;HCN;EC 20mm;0;100;mg/m3;35;1;1.124;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000065;Chlorine Dioxide;ClO2;EC 20mm;0;1;mg/m3;36;2;2.806;True;0");
            result.Data.Add("00000000-0000-0000-0000-000000000066;Ozone;O3;EC 20mm;0;10;mg/m3;37;1;1.997;True;0");
            // The three VOC rows (GasNumber 103 to 105) differ only in RangeMax (2000, 10000, 60)
            // and Decimals. All three carry DatasetVersion 1.
            result.Data.Add("00000000-0000-0000-0000-000000000067;VOC;VOC;PID;0;2000;ppm;103;1;1;True;1");
            result.Data.Add("00000000-0000-0000-0000-000000000068;VOC;VOC;PID;0;10000;ppm;104;0;1;True;1");
            result.Data.Add("00000000-0000-0000-0000-000000000069;VOC;VOC;PID;0;60;ppm;105;1;1;True;1");
            // The last four rows take GasNumber 106 to 109, which closes the 1 to 109 sequence.
            // They write the unit as %vol in lower case.
            result.Data.Add("00000000-0000-0000-0000-00000000006a;Methane IR;CH4;IR;0;100;%LEL;106;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000006b;Methane IR;CH4;IR;0;100;%vol;107;1;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000006c;Hydrocarbon IR;HC;IR;0;200;%LEL;108;0;1;True;0");
            result.Data.Add("00000000-0000-0000-0000-00000000006d;CO2IR;CO2;IR;0;5;%vol;109;2;1;True;0");

            // The object returned holds the complete table shape and all seed rows. Nothing is
            // cached, so a second call builds everything again.
            return result;
        }
    }
}
