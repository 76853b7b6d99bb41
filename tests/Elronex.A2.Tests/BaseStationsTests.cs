/*
 * Runs the base station screen against a LocalService, where a bus endpoint under the alphaBase
 * name answers every availability request with one station. The locator turns that reply into the
 * screen's single listed row. Selecting the row opens an editor, and accepting a new name with
 * telemetry on is expected to have two results: the name is stored in the database under the
 * station's USB serial, and that serial is added to the monitored list in TelemetrySettings. Both
 * results are polled or read after the editor closes.
 */
using System;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.BaseStations;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Infrastructure.AlphaService.BaseStation;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.Library.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The base station screen against the service's database add-in on Firebird; a bus endpoint answers for the
    /// service's alphaBase add-in (071 names its telemetry node after the entry assembly, which a test host lacks) with
    /// the station plugged into it.
    /// </summary>
    [TestClass]
    public class BaseStationsTests
    {
        /// <summary>
        /// This USB serial is the one key shared by the station's announcement, the stored-name
        /// lookup in StoredName and the telemetry settings check, so all three must use the same
        /// value.
        /// </summary>
        private const string UsbSerial = "FT7001";

        [TestMethod]
        public void AStationOfTheService_IsListed_RenamedIntoTheDatabase_AndMonitored()
        {
            using (var service = new LocalService("basestations"))
            using (var stations = service.Buses.Create(ServiceBusEndPointNames.AlphaBase))
            {
                // Requests for ISettings get the locator's settings, the same store the telemetry
                // assertion reads later. Requests for any other type get the service's network.
                IoC.GetInstance = (type, key) => type == typeof(ISettings) ? ServiceLocator.Instance.Resolve<ISettings>() : (object)service.Network;
                var station = new AvailableBaseStationsResponse.BaseStationDevice
                {
                    guid = Guid.NewGuid().ToByteArray(), name = "A", serial_number = "000A", usb_serial_number = UsbSerial,
                    firmware_version_major = 1, firmware_version_minor = 20
                };
                // The handler is subscribed before the locator starts, so the locator's first
                // availability request already gets the station back.
                stations.Subscribe<AvailableBaseStationsRequest>((args, request) => stations.Reply(new AvailableBaseStationsResponse { devices = { station } }));
                var locator = new BaseStationDeviceLocator(service.Buses);
                using (var screen = new BaseStationsSelectViewModel(ServiceLocator.Instance, locator))
                {
                    // No view loads in this test, so without this call the list stays empty and
                    // the wait below fails after 20 seconds.
                    locator.Start(); // as the screen does once its view has loaded
                    Assert.IsTrue(SpinWait.SpinUntil(() => screen.FilteredDevices.Any(), TimeSpan.FromSeconds(20)));
                    var listed = (BaseStationDeviceViewModel)screen.FilteredDevices.Single();
                    // The station announced the serial "000A", and the listed base id is expected
                    // to be that serial padded with leading zeros to six characters.
                    Assert.AreEqual("00000A", listed.BaseId);

                    screen.Select(listed);
                    var editor = (BaseStationEditViewModel)((BaseStationEditConductor)screen.EditViewModel).ActiveItem;
                    // Before anything in the editor has changed, accepting is expected to be
                    // unavailable.
                    Assert.IsFalse(editor.CanNavigateAccept);
                    editor.BaseStationName = "ENGINE 7";
                    editor.IsMonitoredInTelemetry = true;
                    editor.NavigateAccept();

                    // The editor is expected to close as soon as accept runs. The name reaches the
                    // database through the service later, so it is polled rather than read once.
                    Assert.IsNull(screen.EditViewModel);
                    Assert.IsTrue(SpinWait.SpinUntil(() => StoredName() == "ENGINE 7", TimeSpan.FromSeconds(20)), "the service did not store the name");
                    Assert.IsTrue(ServiceLocator.Instance.Resolve<ISettings>().Read(new TelemetrySettings()).MonitoredAlphabases.Contains(UsbSerial));
                    Assert.IsTrue(listed.IsMonitoredInTelemetry);
                }
            }
        }

        /// <summary>
        /// Opens a new repository on each call, so every poll reads the current row. Returns null
        /// while no name is stored under the serial.
        /// </summary>
        private static string StoredName()
        {
            using (var settings = new DatabaseRepository<GlobalSetting>(true, true, true))
            {
                return settings.Select(GlobalSettingCategory.BaseStationNames, UsbSerial)?.Value;
            }
        }
    }
}
