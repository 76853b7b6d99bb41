/*
 * Feeds decoded alphaBase frames into the telemetry over a unit-test service bus and checks the
 * result. It covers scout logon, notifications that follow status flags, the pressure alarm raised
 * on the observer timer, and loss of power. Initialize attaches an observer to a new base station
 * on a bus filtered by the station's serial, adds the station as local, and announces one scout
 * with Vcn 7, so every test starts with that scout present. The last tests broadcast the local
 * state to a second TelemetryWrapper that acts as a peer.
 */
namespace Elronex.AlphaService.Telemetry.Tests
{
    using System;
    using System.Linq;
    using Elronex.AlphaService.Telemetry.Devices;
    using Elronex.AlphaService.Telemetry.Devices.BaseStations;
    using Elronex.AlphaService.Telemetry.Devices.Handhelds;
    using Elronex.AlphaService.Telemetry.Devices.Peripherals;
    using Elronex.AlphaService.Telemetry.IntegrationTests.Helper;
    using Elronex.AlphaService.Telemetry.Messages;
    using Elronex.AlphaService.Telemetry.Observer;
    using Elronex.Device.AlphaBase.Messages;
    using Elronex.ServiceBus;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using AlphaBase = Elronex.AlphaService.Telemetry.Devices.BaseStations.AlphaBase;

    /// <summary>
    /// A base station joined to the telemetry the way the alphaBase add-in joins it; the frames an
    /// alphaBase decodes are sent on a bus named after the station, as its device bus does.
    /// </summary>
    [TestClass]
    public class ConnectedAlphaBaseTests
    {
        const string Serial = "FT1234";
        const int Vcn = 7;

        /// <summary>
        /// Owns the telemetry handler, its buses and the observer's background timer; disposed last
        /// in Cleanup.
        /// </summary>
        TelemetryWrapper _wrapper;
        ObserverFactoryObserver _observer;
        IServiceBus _device;
        AlphaBase _baseStation;

        [TestInitialize]
        public void Initialize()
        {
            _wrapper = new TelemetryWrapper();
            var telemetry = _wrapper.TelemetryHandler;
            var queue = telemetry.ServiceBus.AttachedMessageQueueName;
            var filter = "alphaBase." + Serial;

            _baseStation = new AlphaBase { Id = Guid.NewGuid(), UsbSerialNumber = Serial };
            // The observer's bus uses the same filter and queue as _device below, so messages sent
            // on _device reach this observer.
            _observer = new ObserverFactoryObserver(telemetry, new ServiceBusFactoryForUnitTests(filter, queue), telemetry.Settings,
                new ObserverFactoryConnectedDevices(telemetry.ObserverBackgroundTimer),
                new NotifyHandler(telemetry, telemetry.ServiceBus, Elronex.AlphaService.Messages.Serializer.Instance));
            _observer.Attach(_baseStation);
            telemetry.AddLocalBaseStation(_baseStation);

            _device = new ServiceBusFactoryForUnitTests(queue).Create(filter);
            // Announces the scout; the tests then send status and signal messages for the same
            // Vcn.
            _device.Send(new AlphaBaseIcmNew { vcn = Vcn });
        }

        [TestCleanup]
        public void Cleanup()
        {
            // Torn down in reverse order of creation: device bus, observer, then the wrapper.
            _device.Dispose();
            _observer.Dispose();
            _wrapper.Dispose();
        }

        /// <summary>
        /// Single throws unless exactly one scout has Vcn 7, so a duplicate logon fails the test.
        /// </summary>
        IAlphaScout Scout => _baseStation.Icms.OfType<IAlphaScout>().Single(icm => icm.Vcn == Vcn);

        /// <summary>
        /// Null when the notification is absent; throws if the type appears twice.
        /// </summary>
        IcmNotification Notification(IcmNotificationType type) =>
            Scout.Notifications.OfType<IcmNotification>().SingleOrDefault(n => n.NotificationType == type);

        void SendStatus(IcmStatusFlag flags, int pressureInPsi = 4000)
        {
            // Pressure defaults to 4000 psi; tests that check pressure pass their own value.
            _device.Send(new IcmStatus { vcn = Vcn, message_id = 1, minutes_remaining = 30, pressure_in_psi = pressureInPsi, AlarmStatus = flags });
        }

        [TestMethod]
        public void IcmNew_AddsLoggedOnScoutToBaseStation()
        {
            SendStatus(IcmStatusFlag.None);

            Assert.AreEqual(TelemetryStateIcmLogonState.COMPLETED, Scout.LogonState);
            Assert.AreEqual(TelemetryStateIcmState.CONNECTED, Scout.State);
            Assert.IsNotNull(Scout.StartedAt);
        }

        [TestMethod]
        public void LowBatteryFlag_RaisesWarningUntilFlagClears()
        {
            SendStatus(IcmStatusFlag.LowBatteryAlarm);
            Assert.AreEqual(Severity.Warning, Notification(IcmNotificationType.LowBatteryAlarm)?.Severity);

            // The same flag sent again must not add a second notification.
            SendStatus(IcmStatusFlag.LowBatteryAlarm);
            Assert.AreEqual(1, Scout.Notifications.Count, "a repeated flag adds no second notification");

            SendStatus(IcmStatusFlag.None);
            Assert.IsNull(Notification(IcmNotificationType.LowBatteryAlarm));
        }

        [TestMethod]
        public void LostSignal_RaisesRadioLinkLost_GoodSignalClearsIt()
        {
            SendStatus(IcmStatusFlag.None);

            _device.Send(new AlphaBaseIcmLostSignal { vcn = Vcn });
            Assert.AreEqual(TelemetryStateIcmState.LINK_LOST_LONG_RANGE, Scout.State);
            Assert.IsNotNull(Notification(IcmNotificationType.RadioLinkLost));

            _device.Send(new AlphaBaseIcmGoodSignal { vcn = Vcn });
            Assert.IsNull(Notification(IcmNotificationType.RadioLinkLost));
        }

        [TestMethod]
        public void PressureBelowAlarmPressure_RaisesAlarmOnTimerTick()
        {
            SendStatus(IcmStatusFlag.None, pressureInPsi: 300);
            var cylinder = Scout.Peripherals.OfType<ICylinder>().Single();
            // Compared within 1 psi, not exactly.
            Assert.AreEqual(300, cylinder.CurrentPressure.Psi, 1);
            Assert.IsTrue(cylinder.CurrentPressure.Psi < cylinder.AlarmPressure.Psi);
            Assert.IsNull(Notification(IcmNotificationType.PressureAlarm), "pressure is checked on the timer, not on the message");

            // One tick of the observer timer runs the pressure check that raises the alarm.
            _wrapper.BackgroundTimerForObserver.DoTick();

            Assert.AreEqual(Severity.Alarm, Notification(IcmNotificationType.PressureAlarm)?.Severity);
        }

        [TestMethod]
        public void RadioModuleNotPoweredOnMains_RaisesSupplyLostAlarm()
        {
            _device.Send(new AlphaBaseBatteryPower { power = 255 });
            _device.Send(new AlphaBaseRadiomoduleNotPowered());

            Assert.AreEqual(Severity.Alarm, _baseStation.Notifications.OfType<BaseStationNotification>()
                .SingleOrDefault(n => n.NotificationType == BaseStationNotificationType.PowerLost)?.Severity);
        }

        [TestMethod]
        public void ZeroDeltaPressureWhileLinkLost_LaterPressureStillGivesRemainingTime()
        {
            SendStatus(IcmStatusFlag.None);
            var cylinder = Scout.Peripherals.OfType<ICylinder>().Single();
            _device.Send(new AlphaBaseIcmLostSignal { vcn = Vcn });
            // With breathing recognized, the remaining time is worked out from the cylinder's
            // current pressure and its drop.
            Scout.StartBreathingRecognizedAt = DateTime.Now;

            // A zero drop set while the link is lost must not block the later calculation.
            cylinder.DeltaPressure.Psi = 0;
            cylinder.CurrentPressure.Psi = 3000;

            cylinder.DeltaPressure.Psi = 100;
            cylinder.CurrentPressure.Psi = 2000;
            // 2000 psi at a drop of 100 gives 20 minutes.
            Assert.AreEqual(TimeSpan.FromMinutes(20), Scout.RemainingTime);
        }

        [TestMethod]
        public void DisturbedAlphaMitter_PressureIsNotTaken()
        {
            SendStatus(IcmStatusFlag.AlphaMitterConnectionDisturbed, pressureInPsi: 300);

            // A status marked disturbed creates no cylinder, so the following tick has no pressure
            // to raise an alarm on.
            Assert.IsFalse(Scout.Peripherals.OfType<ICylinder>().Any());
            _wrapper.BackgroundTimerForObserver.DoTick();
            Assert.IsNull(Notification(IcmNotificationType.PressureAlarm));
        }
        /// <summary>
        /// The broadcast local state as a peer receives it; the node gets a Guid of its own, as a
        /// second computer would have.
        /// </summary>
        TelemetryState BroadcastFromOtherComputer(Guid nodeId)
        {
            TelemetryState state = null;
            // Captures the state that BroadcastLocalState sends on the external bus.
            _wrapper.ExternalServiceBus.Subscribe<TelemetryState>((args, message) => state = message);
            _wrapper.TelemetryHandler.BroadcastLocalState();
            // A protobuf deep copy, so changing the guid does not alter the message object that
            // was received.
            state = ProtoBuf.Serializer.DeepClone(state);
            // Only the first node's guid is replaced, so the peer takes the state for another
            // computer's node.
            state.nodes[0].guid = nodeId.ToByteArray();
            return state;
        }

        [TestMethod]
        public void LocalState_IsAppliedByPeer()
        {
            SendStatus(IcmStatusFlag.LowBatteryAlarm, pressureInPsi: 2500);
            var nodeId = Guid.NewGuid();
            var state = BroadcastFromOtherComputer(nodeId);

            using (var peer = new TelemetryWrapper())
            {
                peer.ExternalServiceBus.Send(state);

                var node = peer.TelemetryHandler.Nodes.Single(n => n.Id == nodeId);
                var scout = node.BaseStations.Single(b => b.Id == _baseStation.Id).Icms.OfType<IAlphaScout>().Single();
                Assert.AreEqual(Scout.Id, scout.Id);
                // The peer must show the scout's pressure, within 1 psi, and its low-battery
                // notification.
                Assert.AreEqual(2500, scout.Peripherals.OfType<ICylinder>().Single().CurrentPressure.Psi, 1);
                Assert.AreEqual(IcmNotificationType.LowBatteryAlarm, scout.Notifications.OfType<IcmNotification>().Single().NotificationType);
            }
        }

        [TestMethod]
        public void PeerLost_MarksNodeLostAndSendsItsLastState()
        {
            var nodeId = Guid.NewGuid();
            var state = BroadcastFromOtherComputer(nodeId);

            using (var peer = new TelemetryWrapper())
            {
                peer.ExternalServiceBus.Send(state);
                Messages.Internal.TelemetryNodeState lostState = null;
                // Subscribed after the state was applied, so it captures only the node state that
                // follows the loss.
                peer.ExternalServiceBus.Subscribe<Messages.Internal.TelemetryNodeState>((args, message) => lostState = message);

                peer.ExternalServiceBus.Send(new Elronex.AlphaService.Messages.Internal.MessageNetworkingNodeLost { Id = nodeId.ToString() });
                // One timer tick after the loss message; by then the node must be Lost and its
                // last state sent.
                peer.BackgroundTimerForObserver.DoTick();

                Assert.AreEqual(TelemetryNodeState.Lost, peer.TelemetryHandler.Nodes.Single(n => n.Id == nodeId).State);
                Assert.IsNotNull(lostState, "the lost node's state is handed on to be stored");
                Assert.AreEqual(nodeId, new Guid(lostState.TelemetryState.nodes.Single().guid));
            }
        }
    }
}
