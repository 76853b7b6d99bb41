/*
 * Tests the telemetry service, its replay, the pressure edit and the monitoring shell, each
 * against its own Firebird database file. ServiceStates drives a service-side telemetry handler
 * with device messages over in-process buses and captures two broadcast states: one after logon
 * and one at low pressure. The first test sends those states over a bus into a live
 * TelemetryService. The second saves them through TelemetryDB and plays them back through
 * TelemetryServiceReplay. CreateDatabase and Replace rewrite registrations on the shared
 * ServiceLocator.Instance before every test, and Settings reads ISettings from that same locator.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Application.ViewModels.Settings;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Tests;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.IntegrationTests.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Observer;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library;
using Elronex.Library.Licensing;
using Elronex.Library.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The telemetry service the monitoring and replay screens use, fed with the state an alphaSERVICE broadcasts: its
    /// alphaBase has logged on an Alpha Scout whose tag names the team, and the scout's cylinder is below the alarm
    /// pressure. The service runs with its own settings on the Firebird database, as the bootstrapper builds it.
    /// </summary>
    [TestClass]
    public class TelemetryTests
    {
        /// <summary>
        /// The vcn that every device message in ServiceStates carries, so the name, seat and status
        /// messages all apply to the one device that AlphaBaseIcmNew logged on.
        /// </summary>
        private const int Vcn = 7;
        /// <summary>
        /// Set by CreateDatabase and read by DropDatabase, so both act on the same file.
        /// </summary>
        private string path;

        /// <summary>
        /// MSTest runs this before every test method, so each test gets a fresh file and freshly
        /// registered locator services.
        /// </summary>
        [TestInitialize]
        public void CreateDatabase()
        {
            // A database each: both tests' states would otherwise join the one running incident.
            path = FirebirdServer.NewDatabasePath("telemetry");
            // Asserting the creation result stops the test here instead of failing later on a
            // missing database.
            Assert.IsTrue(FirebirdServer.CreateDatabase(path));
            // Selects the new file as the database for the rest of the test, before the repository
            // factory is registered.
            FirebirdServer.UseDatabase(path);
            // Each registration goes through Replace, so an instance left by an earlier test is
            // removed before the new one is added.
            Replace<IAlphaControlLicense>(new Elronex.Library.Licensing.License());
            Replace<IServiceBusFactory>(new Elronex.AlphaControl.TechnicalServices.ServiceBusFactory());
            Replace<IDatabaseRepositoryFactory>(new DatabaseRepositoryFactory());
        }

        /// <summary>
        /// MSTest runs this after every test, including failed ones, so no database file is left
        /// behind.
        /// </summary>
        [TestCleanup]
        public void DropDatabase()
        {
            // Closes this process's pooled connections first, because open connections would keep
            // the file attached and the delete would not go through.
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            FirebirdServer.Installer(path).DeleteDatabase();
        }

        /// <summary>
        /// The first state must create the team with its person and raise no notification; only the
        /// second state may raise the alarm.
        /// </summary>
        [TestMethod]
        public void StatesFromTheService_ShowTheTeamWithItsPerson_ThenRaiseTheLowPressureAlarm()
        {
            // The states carry a random node id, which broadcastState in ServiceStates writes into
            // the first node.
            var states = ServiceStates(Guid.NewGuid());
            // A bus factory with a fresh random name, so this test's buses stay apart from any
            // others.
            var factory = new ServiceBusFactoryForUnitTests(Guid.NewGuid().ToString());
            var incident = new TelemetryIncident(Guid.NewGuid(), true, new RepositoryIncidentFactory());
            // The service and the sending bus come from the same factory, so whatever the network
            // bus sends reaches the service.
            using (var telemetry = new TelemetryService(Settings(), new TelemetryDatabaseShim(incident), factory, new TelemetryNodeInfo()))
            using (var network = factory.Create("network"))
            {
                // The handlers are attached before anything is sent, so events raised by the first
                // state are counted too.
                int teamsChanged = 0;
                INotification raised = null;
                telemetry.TeamsChanged += (sender, args) => teamsChanged++;
                // Single throws if one change carries more than one notification; a change without
                // NewItems sets raised back to null.
                telemetry.NotificationsChanged += (sender, args) => raised = args.NewItems?.OfType<INotification>().Single();

                network.Send(states[0]);
                // The team name the test expects is the part of the seat tag "ENGINE1/3" before
                // the slash.
                var team = telemetry.Teams.Single(t => t.Name == "ENGINE1");
                var person = telemetry.Icms.OfType<IAlphaScout>().Single(icm => team.Devices.Contains(icm.Id));
                Assert.AreEqual("MILLER", person.FirefighterName);
                // Exactly one TeamsChanged event for the first state.
                Assert.AreEqual(1, teamsChanged);
                Assert.IsNull(raised);

                // The second state reports 300 psi, well below the 4000 psi of the first.
                network.Send(states[1]);
                // The as-cast gives null for any other notification type, so the next assert fails
                // instead of throwing.
                var alarm = raised as IcmNotification;
                Assert.AreEqual(IcmNotificationType.PressureAlarm, alarm?.NotificationType);
                Assert.AreEqual(Severity.Alarm, alarm.Severity);
                // The very same notification object must also be attached to the person.
                Assert.IsTrue(person.Notifications.Contains(alarm));
            }
        }

        /// <summary>
        /// Stores the same two states that the live test sends, then checks that playing them back
        /// rebuilds the team and the alarm.
        /// </summary>
        [TestMethod]
        public void Replay_OfAnIncidentStoredThroughTelemetryDB_ShowsTheTeamAndTheAlarmAgain()
        {
            var nodeId = Guid.NewGuid();
            var incident = new TelemetryIncident(nodeId, true, new RepositoryIncidentFactory());
            // The store writes into the same incident that the replay later reads through the
            // shim.
            var store = new TelemetryDB(nodeId, true, incident);
            // The states are saved in broadcast order, logon first and low pressure second.
            foreach (var state in ServiceStates(nodeId))
            {
                store.SaveState(nodeId, state);
            }

            // The replay gets no bus; it reads only the stored incident.
            using (var replay = new TelemetryServiceReplay(Settings(), new TelemetryDatabaseShim(incident), new TelemetryNodeInfo()))
            {
                // Play is pressed after the screen has opened and the replay has read the incident ahead.
                var controls = new TelemetryReplayViewModel(new ReplayModel { ID = incident.GetCurrentIncident().ID }, replay.ResetTelemetry, replay.SetNow, () => { }, () => { });
                // A fixed one-second wait for the read-ahead before Play is pressed.
                Thread.Sleep(1000);
                controls.ButtonPlay();

                // Polls every 100 ms for at most 20 seconds; after a timeout the asserts below
                // report the failure instead of the test hanging.
                var watch = Stopwatch.StartNew();
                while (!replay.Notifications.Any() && watch.Elapsed < TimeSpan.FromSeconds(20))
                {
                    Thread.Sleep(100);
                }

                // The team and the person are built from the replayed states alone.
                var team = replay.Teams.Single(t => t.Name == "ENGINE1");
                var person = replay.Icms.OfType<IAlphaScout>().Single(icm => team.Devices.Contains(icm.Id));
                Assert.AreEqual("MILLER", person.FirefighterName);
                // Single requires exactly one icm notification, so a second alarm raised during
                // replay would fail the test.
                Assert.AreEqual(IcmNotificationType.PressureAlarm, person.Notifications.OfType<IcmNotification>().Single().NotificationType);
                // Stops playback before the using block disposes the replay.
                controls.ButtonStop();
            }
        }

        /// <summary>
        /// A person added by hand whose pressure field is cleared and accepted must keep the
        /// cylinder's current pressure.
        /// </summary>
        [TestMethod]
        public void PressureEditOfAPersonAddedByHand_AcceptedWithTheFieldCleared_KeepsTheCylinderPressure()
        {
            // Only this test registers the setting mapper, before the edit conductor is built.
            Replace<IGlobalSettingMapper>(new GlobalSettingMapper());
            var factory = new ServiceBusFactoryForUnitTests(Guid.NewGuid().ToString());
            var incident = new TelemetryIncident(Guid.NewGuid(), true, new RepositoryIncidentFactory());
            using (var telemetry = new TelemetryService(Settings(), new TelemetryDatabaseShim(incident), factory, new TelemetryNodeInfo()))
            {
                // The person is added directly to the service, not logged on through a device.
                var person = new VirtualIcm { FirefighterName = "SMITH" };
                // The cylinder holds 4500 psi at most, 4000 psi now, with a 150 psi delta.
                person.Peripherals.Add(new VirtualCylinder { MaxPressure = { Psi = 4500 }, CurrentPressure = { Psi = 4000 }, DeltaPressure = { Psi = 150 } });
                telemetry.AddTeamlessIcms(new[] { person });
                // Breathing starts at the service's own clock.
                person.StartBreathing(telemetry.SystemTime);

                var edit = new TelemetryIcmEditPressureConductor(new TelemetryEditPressureConductorFactory(ServiceLocator.Instance, telemetry), ServiceLocator.Instance, telemetry, person);
                var page = edit.Items.OfType<TelemetryEditPressureViewModel>().Single();
                // An empty field must still allow Accept, and ApplyData must not write an empty
                // value into the cylinder.
                page.CurrentPressure = null;
                Assert.IsTrue(page.CanNavigateAccept);
                edit.ApplyData();

                // 4000 is the pressure set on the cylinder above, so the cleared field left it
                // unchanged.
                Assert.AreEqual(4000, person.Peripherals.OfType<ICylinder>().Single().CurrentPressure.Psi);
            }
        }

        /// <summary>
        /// Disposing a closed shell again must not release the close lock that the open shell
        /// holds.
        /// </summary>
        [TestMethod]
        public void ClosedMonitoringDisposedOnceMore_LeavesTheOpenMonitoringBlockingTheApplicationsClose()
        {
            // The first shell is opened and closed before the second one exists.
            var closed = MonitoringShell();
            closed.Dispose();
            using (MonitoringShell())
            {
                // The closed shell's finalizer disposes it once more while the new one is open.
                closed.Dispose();
                // The open shell still blocks the application's close after the second dispose of
                // the closed one.
                Assert.IsTrue(SettingsSingleton.Instance.PreventClose);
            }
            // Once the open shell is disposed, nothing blocks the close any more.
            Assert.IsFalse(SettingsSingleton.Instance.PreventClose);
        }

        /// <summary>The monitoring shell on stand-ins for its locator, telemetry service and pages.</summary>
        private static TelemetryShellViewModel MonitoringShell()
        {
            // With DefaultValue.Mock, Moq answers any member that was not set up and returns an
            // interface with another mock instead of null.
            var locator = new Mock<IServiceLocator> { DefaultValue = DefaultValue.Mock };
            var telemetry = new Mock<Elronex.A2.Core.Telemetry.ITelemetryService> { DefaultValue = DefaultValue.Mock };
            var content = new Mock<ITelemetryShellViewModelContentFactory> { DefaultValue = DefaultValue.Mock };
            return new TelemetryShellViewModel(locator.Object, telemetry.Object, new Mock<ITelemetrySettings>().Object, content.Object);
        }

        /// <summary>
        /// The network service reports "CONTROL" as the local machine name; ISettings comes from
        /// the locator, so CreateDatabase must already have run.
        /// </summary>
        private static TelemetryServiceSettings Settings()
        {
            var network = new Mock<IAlphaPersonalNetworkService>();
            network.SetupGet(x => x.LocalMachineName).Returns("CONTROL");
            return new TelemetryServiceSettings(network.Object, ServiceLocator.Instance, ServiceLocator.Instance.Resolve<ISettings>(), new TelemetryServiceSettingsContentFactory());
        }

        /// <summary>
        /// Removing first leaves the locator with only the given instance for T.
        /// </summary>
        private static void Replace<T>(T service)
        {
            ServiceLocator.Instance.Remove<T>();
            ServiceLocator.Instance.Add(service);
        }

        /// <summary>
        /// The states an alphaSERVICE on another computer broadcasts: once its alphaBase has logged on the scout of
        /// firefighter Miller, seat 3 of team ENGINE1, and again when the cylinder is down to 300 psi.
        /// </summary>
        private static TelemetryState[] ServiceStates(Guid nodeId)
        {
            // The wrapper is disposed on return, so the states are deep-cloned before it goes.
            using (var service = new TelemetryWrapper())
            {
                var telemetry = service.TelemetryHandler;
                // Both device-side buses below are built with this queue name, so messages from
                // the device reach the handler's observer.
                var queue = telemetry.ServiceBus.AttachedMessageQueueName;
                // The serial number FT1234 also names the bus endpoint "alphaBase.FT1234" that the
                // device messages are sent from.
                var baseStation = new Elronex.AlphaService.Telemetry.Devices.BaseStations.AlphaBase { Id = Guid.NewGuid(), UsbSerialNumber = "FT1234" };
                using (var observer = new ObserverFactoryObserver(telemetry, new ServiceBusFactoryForUnitTests("alphaBase.FT1234", queue), telemetry.Settings,
                           new ObserverFactoryConnectedDevices(telemetry.ObserverBackgroundTimer),
                           new NotifyHandler(telemetry, telemetry.ServiceBus, Elronex.AlphaService.Messages.Serializer.Instance)))
                using (var device = new ServiceBusFactoryForUnitTests(queue).Create("alphaBase.FT1234"))
                {
                    // The observer is attached to the base station before the handler registers it
                    // as local.
                    observer.Attach(baseStation);
                    telemetry.AddLocalBaseStation(baseStation);
                    TelemetryState broadcast = null;
                    // Keeps only the latest broadcast, which broadcastState reads right after
                    // triggering one.
                    service.ExternalServiceBus.Subscribe<TelemetryState>((args, message) => broadcast = message);
                    // Triggers a broadcast and deep-clones it, so later broadcasts cannot change a
                    // returned state; it then stamps nodeId as the guid of the first node.
                    Func<TelemetryState> broadcastState = () =>
                    {
                        telemetry.BroadcastLocalState();
                        var state = ProtoBuf.Serializer.DeepClone(broadcast);
                        state.nodes[0].guid = nodeId.ToByteArray();
                        return state;
                    };

                    // Logon, then name, seat tag and a 4000 psi status with 30 minutes left, all
                    // for the same vcn.
                    device.Send(new AlphaBaseIcmNew { vcn = Vcn });
                    device.Send(new IcmFirefighterNameResponse { vcn = Vcn, firefighter_name = "MILLER" });
                    device.Send(new IcmJumpseatPositionResponse { vcn = Vcn, team_name = "ENGINE1/3" });
                    device.Send(new IcmStatus { vcn = Vcn, message_id = 1, minutes_remaining = 30, pressure_in_psi = 4000, AlarmStatus = IcmStatusFlag.None });
                    // The first snapshot, taken after the logon messages and the first status.
                    var loggedOn = broadcastState();

                    // 300 psi with 5 minutes left; the status sets no alarm flag, so any alarm
                    // must come from the pressure value.
                    device.Send(new IcmStatus { vcn = Vcn, message_id = 2, minutes_remaining = 5, pressure_in_psi = 300, AlarmStatus = IcmStatusFlag.None });
                    // One tick of the observer's timer so the second status is processed before
                    // the second broadcast.
                    service.BackgroundTimerForObserver.DoTick();
                    // The order matters: callers use index 0 as the logon state and index 1 as the
                    // low-pressure state.
                    return new[] { loggedOn, broadcastState() };
                }
            }
        }
    }
}
