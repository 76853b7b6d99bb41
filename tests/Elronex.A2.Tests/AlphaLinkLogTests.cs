using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database.Models;
using Elronex.AlphaService.Database.Tests;
using Elronex.Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The alphaScout log screen with the global settings (pressure unit, thresholds) read from Firebird: the up-time
    /// it shows and prints is the sum of its sessions' durations.
    /// </summary>
    [TestClass]
    public class AlphaLinkLogTests
    {
        private static string path;

        [ClassInitialize]
        public static void CreateDatabase(TestContext context)
        {
            path = FirebirdServer.NewDatabasePath("alphalinklog");
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
        }

        [ClassCleanup]
        public static void DropDatabase()
        {
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FirebirdServer.Installer(path).DeleteDatabase();
        }

        [TestMethod]
        public void UpTime_OfMoreThanADay_ShowsTheTotalHours()
        {
            FirebirdServer.UseDatabase(path);
            ServiceLocator.Instance.Remove<IGlobalSettingMapper>();
            ServiceLocator.Instance.Add<IGlobalSettingMapper>(new GlobalSettingMapper());

            // The screen's constructor freezes the chart's alarm-line brushes, and Mono's WPF base (WindowsBase) has
            // no Freezable.Freeze: the view model is taken without it. Its sessions and up-time are set as the screen
            // sets them once the stored logs are read.
            var log = (AlphaLinkLogViewModel)FormatterServices.GetUninitializedObject(typeof(AlphaLinkLogViewModel));
            log.Items = new List<DatalogViewModel> { new DatalogViewModel(DatalogType.alphaScout, DateTime.Now, "4711") };
            log.WorkingTime = new TimeSpan(25, 30, 0);

            Assert.AreEqual("25:30", log.Working);
        }
    }
}
