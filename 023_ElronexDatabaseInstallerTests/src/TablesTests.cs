/*
 * Checks the installer's seed tables, where each table has a Columns list and a Data list of rows
 * stored as semicolon-separated strings. Every test builds a fresh TableList, finds one table by
 * name and splits rows on ';' to read single fields, so no state passes between tests.
 * AltairGasSetting and BottleSetting are checked for column and row counts, fields per row, unique
 * ids and empty fields. GlobalSetting keys are compared before and after English custom data is
 * applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Elronex.Database.Installer.Tables;

namespace Elronex.Database.Installer.Tests
{
    /// <summary>
    /// Fields are read by position: index 0 is the row id in both settings tables, 7 the gas id in
    /// AltairGasSetting and 2 the key in GlobalSetting.
    /// </summary>
    [TestClass]
    public class TablesTests
    {
        [TestMethod]
        public void Tables_AltairGasSettings_ExpectedColumnNumber()
        {
            ////3/3/17: Assert number of expected columns.
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            // FirstOrDefault gives null if no table has this exact, case-sensitive name, so the
            // next line would throw NullReferenceException rather than fail the assertion.
            var gasSettingTable = tables.FirstOrDefault(x => x.Name.Equals("AltairGasSetting"));

            Assert.AreEqual(12, gasSettingTable.Columns.Count);
        }

        [TestMethod]
        public void Tables_AltairGasSettings_ExpectedEntryNumber()
        {
            ////3/3/17: Assert number of expected rows.
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var gasSettingTable = tables.FirstOrDefault(x => x.Name.Equals("AltairGasSetting"));

            Assert.AreEqual(109, gasSettingTable.Data.Count);
        }

        [TestMethod]
        public void Tables_AltairGasSettings_NumberOfAllDataEntryItemsAreEqualToColumnCount()
        {
            ////3/3/17: Assert that every item in the entire dataset (including boolean,
            ///// decimal, text) contains the expected number of items.
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var gasSettingTable = tables.FirstOrDefault(x => x.Name.Equals("AltairGasSetting"));
            // Split returns one more item than there are separators, so a 12-column row needs
            // exactly 11 semicolons; a ';' inside a value or a trailing one fails here.
            foreach (var data in gasSettingTable.Data)
                Assert.AreEqual(gasSettingTable.Columns.Count, data.Split(';').Count());
        }

        [TestMethod]
        public void Tables_AltairGasSettings_IdsAreUnique()
        {
            ////3/3/17: Assert that all Ids are unique.
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var gasSettingTable = tables.FirstOrDefault(x => x.Name.Equals("AltairGasSetting"));
            // Ids are compared as strings, so "1" and "01" count as different ids.
            CollectionAssert.AllItemsAreUnique(
                gasSettingTable.Data.Select(x => x.Split(';')[0]).ToList());
        }

        [TestMethod]
        public void Tables_AltairGasSettings_GasIdsAreUnique()
        {
            ////3/3/17: Assert all gasIds are unique.
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var gasSettingTable = tables.FirstOrDefault(x => x.Name.Equals("AltairGasSetting"));
            // Convert.ToInt32 throws FormatException if field 7 is not a whole number, which
            // errors the test instead of failing it.
            CollectionAssert.AllItemsAreUnique(
                gasSettingTable.Data.Select(x => Convert.ToInt32(x.Split(';')[7])).ToList());
        }

        [TestMethod]
        public void Tables_AltairGasSettings_CheckGasIds1to109()
        {
            ////3/3/17: extract the gas ids of each data entry and assert that it is the expected
            ///set (i.e. is equal to the numbers 1 through 109).
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var gasSettingTable = tables.FirstOrDefault(x => x.Name.Equals("AltairGasSetting"));
            var gasIdList = gasSettingTable.Data.Select(x => Convert.ToInt32(x.Split(';')[7])).ToList();
            var compList = new List<int>();
            for (var i = 1; i <= 109; i++) compList.Add(i);

            // AreEquivalent ignores order but matches counts, so if two rows both hold 5, some
            // number in 1..109 goes unmatched and the test fails.
            CollectionAssert.AreEquivalent(compList, gasIdList);
        }

        [TestMethod]
        public void Tables_AltairGasSettings_DoesNotContainGasId0()
        {
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var gasSettingTable = tables.FirstOrDefault(x => x.Name.Equals("AltairGasSetting"));
            // 0 lies just below the expected 1..109 range.
            CollectionAssert.DoesNotContain(gasSettingTable.Data
                .Select(x => Convert.ToInt32(x.Split(';')[7])).ToList(), 0);
        }


        [TestMethod]
        public void Tables_AltairGasSettings_DoesNotContainGasId110()
        {
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var gasSettingTable = tables.FirstOrDefault(x => x.Name.Equals("AltairGasSetting"));
            // 110 is one past the top of the range.
            CollectionAssert.DoesNotContain(gasSettingTable.Data
                .Select(x => Convert.ToInt32(x.Split(';')[7])).ToList(), 110);
        }


        [TestMethod]
        public void Tables_AltairGasSettings_NoEmptyDataFields()
        {
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var gasSettingTable = tables.FirstOrDefault(x => x.Name.Equals("AltairGasSetting"));

            // "a;;b" splits into "a", "", "b" and adds one to the sum; a trailing ';' also adds an
            // empty last field.
            var emptyEntryCount = gasSettingTable.Data
                .Sum(x => x.Split(';').Count(y => y.Equals(string.Empty)));
            Assert.AreEqual(0, emptyEntryCount);
        }

        [TestMethod]
        public void Tables_GlobalSetting_SeedsEachKeyOnceInEveryLanguage()
        {
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            // First throws InvalidOperationException if GlobalSetting is missing, where
            // FirstOrDefault would return null.
            var defaultKeys = tables.First(x => x.Name.Equals("GlobalSetting")).Data.Select(x => x.Split(';')[2]).ToList();
            // English replaces the seed rows with its own.
            Elronex.Database.Installer.Data.CustomData.SetCustomData(tables, "en");
            // The table is looked up again in the same list after SetCustomData, so the rows left
            // by that call are the ones compared.
            var englishKeys = tables.First(x => x.Name.Equals("GlobalSetting")).Data.Select(x => x.Split(';')[2]).ToList();

            CollectionAssert.AllItemsAreUnique(defaultKeys);
            CollectionAssert.AllItemsAreUnique(englishKeys);
            // Together the three checks require the English rows to carry exactly the default
            // keys, each once, in any order.
            CollectionAssert.AreEquivalent(defaultKeys, englishKeys);
        }

        [TestMethod]
        public void Tables_BottleSetting_ExpectedColumnNumber()
        {
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var bottleSettingTable = tables.FirstOrDefault(x => x.Name.Equals("BottleSetting"));

            // Changing the column set means updating this number, since each row's field count is
            // checked against Columns.Count.
            Assert.AreEqual(7, bottleSettingTable.Columns.Count);
        }

        [TestMethod]
        public void Tables_BottleSetting_ExpectedEntryNumber()
        {
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var bottleSettingTable = tables.FirstOrDefault(x => x.Name.Equals("BottleSetting"));

            Assert.AreEqual(23, bottleSettingTable.Data.Count);
        }

        [TestMethod]
        public void Tables_BottleSetting_NumberOfAllDataEntryItemsAreEqualToColumnCount()
        {
            ////3/3/17: Assert that every item in the entire dataset (including boolean,
            ///// decimal, text) contains the expected number of items.
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var bottleSettingTable = tables.FirstOrDefault(x => x.Name.Equals("BottleSetting"));
            // With 7 columns, each row needs exactly 6 semicolons.
            foreach (var data in bottleSettingTable.Data)
                Assert.AreEqual(bottleSettingTable.Columns.Count, data.Split(';').Count());
        }
        
        [TestMethod]
        public void Tables_BottleSetting_IdsAreUnique()
        {
            ////3/3/17: Assert that all Ids are unique.
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var bottleSettingTable = tables.FirstOrDefault(x => x.Name.Equals("BottleSetting"));
            CollectionAssert.AllItemsAreUnique(
                bottleSettingTable.Data.Select(x => x.Split(';')[0]).ToList());
        }

        [TestMethod]
        public void Tables_BottleSetting_NoEmptyDataFields()
        {
            var tables = new Elronex.Database.Installer.Tables.Tables().TableList;
            var bottleSettingTable = tables.FirstOrDefault(x => x.Name.Equals("BottleSetting"));

            // Same rule as for gas settings: any empty field between or after separators counts.
            var emptyEntryCount = bottleSettingTable.Data
                .Sum(x => x.Split(';').Count(y => y.Equals(string.Empty)));
            Assert.AreEqual(0, emptyEntryCount);
        }
    }
}
