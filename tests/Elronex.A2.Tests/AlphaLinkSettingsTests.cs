using System;
using System.IO;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.Reporting;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaService.Database.Tests;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library.Measures;
using Elronex.Library.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The alphaScout settings page's export: the report dialog it opens lists the device-settings report, and the
    /// report the dialog fills holds the page's record (the device read last and the levels on the page). The save
    /// dialog's stand-in ends as cancelled, so the test exports the filled report as ReportsScreenTests does. The
    /// levels the page sends to the device stay within the slider's maximum.
    /// </summary>
    [TestClass]
    public class AlphaLinkSettingsTests
    {
        [TestMethod]
        public void ExportSettings_ListsTheDeviceSettingsReport_AndFillsItWithThePagesRecord()
        {
            var path = FirebirdServer.NewDatabasePath("alphalinksettings");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            try
            {
                FirebirdServer.UseDatabase(path);
                ReportsScreenTests.StartShell();
                var page = new AlphaLinkSettingsViewModel(TagWriterDevice.AlphaTagWriter);
                page.DeviceData = new AlphaScoutDeviceDataResponse { serial_id = 4711, RealTimeClock = new DateTime(2021, 3, 4, 10, 0, 0) };
                page.AlarmTop = 70;
                page.AlarmMiddle = 55;
                page.AlarmBottom = 40;

                page.ExportSettings();
                var text = ReportsScreenTests.ExportChosenReport((SelectReportDialogViewModel)page.EditViewModel, r => r.Name == "Alpha scout device settings");
                StringAssert.Contains(text, "Alpha scout serial number\t4711");
                StringAssert.Contains(text, "Upper warning level\t70");
                StringAssert.Contains(text, "Middle warning level\t55");
                StringAssert.Contains(text, "Low warning level\t40");
            }
            finally
            {
                FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
                FirebirdServer.Installer(path).DeleteDatabase();
            }
        }

        [TestMethod]
        public void MiddleLevelAtTheMaximum_KeepsTheTopLevelAtTheMaximum()
        {
            var settings = new Settings(Path.Combine(Path.GetTempPath(), "alphalinksettings." + Guid.NewGuid() + ".xml"));
            var units = new Mock<IGlobalSettingMapper>().Object;
            IoC.GetInstance = (type, key) => type == typeof(ISettings) ? settings : (object)units;
            var page = new AlphaLinkSettingsViewModel(TagWriterDevice.AlphaTagWriter);
            page.AlarmMiddle = page.AlarmPressureMax;

            var request = (AlphaScoutSetSettingsRequest)page.GetData();
            Assert.AreEqual(255, request.high_level);
            Assert.AreEqual(254, request.medium_level);
        }

        [TestMethod]
        public void ATemperatureBelowAbsoluteZero_IsNoTemperature()
        {
            Temperature temperature;
            Assert.IsFalse(Temperature.TryParse("-300 °C", System.Globalization.CultureInfo.InvariantCulture, out temperature));
            Assert.IsFalse(Temperature.TryParse("-500 °F", System.Globalization.CultureInfo.InvariantCulture, out temperature));
        }
    }
}
