/*
 * Rewrites the seed rows of already built table definitions to suit an install language code.
 * SetCustomData finds each target table by name in the given sequence, clears its Data and adds
 * replacement rows. It changes only the in-memory definitions, so it has effect only if it runs
 * before their Data is used. Each case writes the same two UserSetting rows, differing only in the
 * culture value of the first; the en case also fills GlobalSetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Data
{
    internal class CustomData
    {
        /// <summary>
        /// The language code is matched through ToLower, so "EN" and "en" pick the same case, and a
        /// null language throws NullReferenceException at that call. There is no default branch, so
        /// an unlisted code such as "es" leaves every table's Data as its definition built it. In
        /// each case FirstOrDefault takes the first table with the wanted name, and a missing table
        /// is skipped without error.
        /// </summary>
        public static void SetCustomData(IEnumerable<Table> tables, string language)
        {
            switch (language.ToLower())
            {
                case "chs":
                    // nameof yields the bare name "UserSetting", which is the Name that
                    // UserSetting.GetDefinition gives its table.
                    var tableUserSettingChs = tables.FirstOrDefault(x => x.Name == nameof(Database.TableDefinition.UserSetting));
                    if (tableUserSettingChs != null)
                    {
                        // Clearing first removes the default rows that UserSetting.GetDefinition
                        // adds, including its en-US row. Without it, IDs ...01 and ...02 would
                        // each appear twice under PK_UserSetting.
                        tableUserSettingChs.Data.Clear();
                        // Fields run ID;UserID;Key;Value, in UserSetting's column order: Key 0 for
                        // user ...01 carries the culture name, here zh-CHS.
                        tableUserSettingChs.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001;0;zh-CHS");  // Language
                        // The Key 1 row keeps value 0, the same as the default row, so only the
                        // culture differs between cases.
                        tableUserSettingChs.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000001;1;0");
                    }
                    break;
                case "cht":
                    // Identical to the chs case except that the culture value is zh-CHT.
                    var tableUserSettingCht = tables.FirstOrDefault(x => x.Name == nameof(Database.TableDefinition.UserSetting));
                    if (tableUserSettingCht != null)
                    {
                        tableUserSettingCht.Data.Clear();
                        tableUserSettingCht.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001;0;zh-CHT");  // Language
                        tableUserSettingCht.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000001;1;0");
                    }
                    break;
                // en is the only case that rewrites GlobalSetting; for every other code that table
                // keeps whatever rows its own definition added.
                case "en":
                    // GlobalSetting is looked up by a literal name rather than nameof, so the
                    // string must stay equal to that table's Name.
                    var tableGlobalSettingEn = tables.FirstOrDefault(x => x.Name == "GlobalSetting");
                    if (tableGlobalSettingEn != null)
                    {
                        tableGlobalSettingEn.Data.Clear();
                        // Each row reads ID;0;setting name;value, with IDs counting up in hex from
                        // ...01 to ...0B. A new setting takes the next free ID, ...0C, which must
                        // also differ from DatabaseMigrationVersionId.
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-000000000001;0;TemperatureScale;Fahrenheit");
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-000000000002;0;PressureScale;Psi");
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-000000000003;0;PressureDropPerMinute;10");
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-000000000004;0;ThresholdValueForPressureAlarm;60");
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-000000000005;0;MinuteForRemaingTimeAlarm;10");
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-000000000006;0;IsSingleEvacuationEnabled;false");
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-000000000007;0;TelemetryMiddlePressureThreshold;100");
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-000000000008;0;TelemetryLowPressureThreshold;60");
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-000000000009;0;DisplayTimerType;TimerCountDown");
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-00000000000A;0;PressureThresholdNfpaAlarm;High");
                        tableGlobalSettingEn.Data.Add("00000000-0000-0000-0000-00000000000B;0;PressureThresholdCompliance;Nfpa");
                        // A new database holds data of the current version, so no data patch is due for it.
                        tableGlobalSettingEn.Data.Add($"{Database.TableDefinition.GlobalSetting.DatabaseMigrationVersionId};0;{Database.TableDefinition.GlobalSetting.DatabaseMigrationVersionName};{Database.TableDefinition.GlobalSetting.DatabaseMigrationVersion}");
                    }
                    // After GlobalSetting, the en case still rebuilds UserSetting. Its en-US row
                    // equals the default, so the only net effect is that Data is rewritten.
                    var tableUserSettingEn = tables.FirstOrDefault(x => x.Name == nameof(Database.TableDefinition.UserSetting));
                    if (tableUserSettingEn != null)
                    {
                        tableUserSettingEn.Data.Clear();
                        tableUserSettingEn.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001;0;en-US");  // Language
                        tableUserSettingEn.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000001;1;0");
                    }
                    break;
                case "de":
                    // Code de selects culture de-DE for user ...01.
                    var tableUserSettingGer = tables.FirstOrDefault(x => x.Name == nameof(Database.TableDefinition.UserSetting));
                    if (tableUserSettingGer != null)
                    {
                        tableUserSettingGer.Data.Clear();
                        tableUserSettingGer.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001;0;de-DE");  // Language
                        tableUserSettingGer.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000001;1;0");
                    }
                    break;
                case "gb":
                    // Code gb selects culture en-GB, keeping the same two-row layout.
                    var tableUserSettingGb = tables.FirstOrDefault(x => x.Name == nameof(Database.TableDefinition.UserSetting));
                    if (tableUserSettingGb != null)
                    {
                        tableUserSettingGb.Data.Clear();
                        tableUserSettingGb.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001;0;en-GB");  // Language
                        tableUserSettingGb.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000001;1;0");
                    }
                    break;
                case "fr":
                    // Code fr stores the culture as fr, with no region part, unlike the de-DE or
                    // nl-NL values.
                    var tableUserSettingFr = tables.FirstOrDefault(x => x.Name == nameof(Database.TableDefinition.UserSetting));
                    if (tableUserSettingFr != null)
                    {
                        tableUserSettingFr.Data.Clear();
                        tableUserSettingFr.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001;0;fr");  // Language
                        tableUserSettingFr.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000001;1;0");
                    }
                    break;
                case "nl":
                    // Code nl selects culture nl-NL.
                    var tableUserSettingNl = tables.FirstOrDefault(x => x.Name == nameof(Database.TableDefinition.UserSetting));
                    if (tableUserSettingNl != null)
                    {
                        tableUserSettingNl.Data.Clear();
                        tableUserSettingNl.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001;0;nl-NL");  // Language
                        tableUserSettingNl.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000001;1;0");
                    }
                    break;
            }
        }
    }
}
