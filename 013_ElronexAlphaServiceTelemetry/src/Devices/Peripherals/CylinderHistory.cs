/*
 * Keeps eight pressure readings of a cylinder's history, each a lock-guarded psi pressure built on
 * this object's Lock. It re-raises their change events under the owning property name, the same
 * way Cylinder does for its own pressures. FromProtoBuf and ToProtoBuf copy all eight readings
 * through psi fields of TelemetryStateCylinderHistory, and FromProtoBuf returns at once for a null
 * message. Cylinder creates one of these, nests it in its own message, and disposes it.
 */
namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using Elronex.AlphaService.Telemetry.Messages;
    using Elronex.Device.AlphaBase.Messages;
    using Library;

    public class CylinderHistory : DeviceBase, ICylinderHistory, IProtoBuf<TelemetryStateCylinderHistory>
    {
        /// <summary>
        /// All eight wrappers share this instance's ReaderWriterLockSlim, so a read of any of them
        /// waits while another one is being written. No starting values are set.
        /// </summary>
        public CylinderHistory()
        {
            StartedPressure = new PressurePsiBasedSecure(Lock);
            StartBreathingRecognizedPressure = new PressurePsiBasedSecure(Lock);
            OnWayHomeStartedPressure = new PressurePsiBasedSecure(Lock);
            IncidentStartedPressure = new PressurePsiBasedSecure(Lock);
            FinishedPressure = new PressurePsiBasedSecure(Lock);
            LocationReachedPressure = new PressurePsiBasedSecure(Lock);
            WithdrawalPressure = new PressurePsiBasedSecure(Lock);
            WithdrawalAckPressure = new PressurePsiBasedSecure(Lock);

            ((INotifyPropertyChanging)StartedPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("StartedPressure", (IPressure)sender);
            ((INotifyPropertyChanged)StartedPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("StartedPressure", (IPressure)sender);

            ((INotifyPropertyChanging)StartBreathingRecognizedPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("StartBreathingRecognizedPressure", (IPressure)sender);
            ((INotifyPropertyChanged)StartBreathingRecognizedPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("StartBreathingRecognizedPressure", (IPressure)sender);

            ((INotifyPropertyChanging)OnWayHomeStartedPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("OnWayHomeStartedPressure", (IPressure)sender);
            ((INotifyPropertyChanged)OnWayHomeStartedPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("OnWayHomeStartedPressure", (IPressure)sender);

            ((INotifyPropertyChanging)IncidentStartedPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("IncidentStartedPressure", (IPressure)sender);
            ((INotifyPropertyChanged)IncidentStartedPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("IncidentStartedPressure", (IPressure)sender);

            ((INotifyPropertyChanging)FinishedPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("FinishedPressure", (IPressure)sender);
            ((INotifyPropertyChanged)FinishedPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("FinishedPressure", (IPressure)sender);

            ((INotifyPropertyChanging)LocationReachedPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("LocationReachedPressure", (IPressure)sender);
            ((INotifyPropertyChanged)LocationReachedPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("LocationReachedPressure", (IPressure)sender);

            ((INotifyPropertyChanging)WithdrawalPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("WithdrawalPressure", (IPressure)sender);
            ((INotifyPropertyChanged)WithdrawalPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("WithdrawalPressure", (IPressure)sender);

            ((INotifyPropertyChanging)WithdrawalAckPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("WithdrawalAckPressure", (IPressure)sender);
            ((INotifyPropertyChanged)WithdrawalAckPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("WithdrawalAckPressure", (IPressure)sender);
        }

        /// <summary>
        /// The private setters keep these objects from being swapped from outside, so the event
        /// forwarding attached in the constructor stays in place.
        /// </summary>
        public IPressure FinishedPressure { get; private set; }
        public IPressure IncidentStartedPressure { get; private set; }
        public IPressure OnWayHomeStartedPressure { get; private set; }
        public IPressure StartBreathingRecognizedPressure { get; private set; }
        public IPressure StartedPressure { get; private set; }
        public IPressure LocationReachedPressure { get; private set; }
        public IPressure WithdrawalPressure { get; private set; }
        public IPressure WithdrawalAckPressure { get; private set; }

        #region "Private ..."

        /// <summary>
        /// Builds the same two copies as Cylinder's version. Here both branches fill the copy from
        /// Psi, so the name check only changes the copy's type.
        /// </summary>
        private void NotifyPropertyPressureChanging(string propertyName, IPressure senderPressure)
        {
            var pressure = !propertyName.Equals("Psi", StringComparison.OrdinalIgnoreCase)
                ? (IPressure)new PressureBarBased { Psi = senderPressure.Psi }
                : (IPressure)new PressurePsiBased { Psi = senderPressure.Psi };

            OnPropertyChanging(new PropertyChangingExEventArgs<IPressure>(propertyName, new PressureEventValue { Bar = senderPressure.Bar, Psi = senderPressure.Psi }, pressure));
        }

        /// <summary>
        /// Sends a PressureEventValue with both units, read when the handler runs.
        /// </summary>
        private void NotifyPropertyPressureChanged(string propertyName, IPressure senderPressure)
        {
            OnPropertyChanged(new PropertyChangedExEventArgs<IPressure>(propertyName, new PressureEventValue { Bar = senderPressure.Bar, Psi = senderPressure.Psi }));
        }

        #endregion

        /// <summary>
        /// Populates a Cylinder History from a ProtoBuff object
        /// </summary>
        /// <param name="protoBuf"></param>
        public void FromProtoBuf(TelemetryStateCylinderHistory protoBuf)
        {
            // A missing history returns before any write, so every current reading stays unchanged
            // instead of the method throwing.
            if (protoBuf == null)
            {
                return;
            }

            // Readings are written one at a time, each under its own write lock acquisition.
            StartedPressure.Psi = protoBuf.started_psi;
            StartBreathingRecognizedPressure.Psi = protoBuf.start_breathing_recognized_psi;
            OnWayHomeStartedPressure.Psi = protoBuf.on_way_home_started_psi;
            IncidentStartedPressure.Psi = protoBuf.incident_started_psi;
            FinishedPressure.Psi = protoBuf.finished_psi;
            LocationReachedPressure.Psi = protoBuf.location_reached_psi;
            WithdrawalPressure.Psi = protoBuf.withdrawal_psi;
            WithdrawalAckPressure.Psi = protoBuf.withdrawal_ack_psi;
        }

        /// <summary>
        /// Converts a Cylinder History to ProtoBuf
        /// </summary>
        /// <returns>Protobuff telemetry cylinder history object</returns>
        public TelemetryStateCylinderHistory ToProtoBuf()
        {
            // Each Psi is read under a separate read lock acquisition. Only psi values are sent,
            // and FromProtoBuf sets them back through Psi.
            return new TelemetryStateCylinderHistory
            {
                started_psi = StartedPressure.Psi,
                start_breathing_recognized_psi = StartBreathingRecognizedPressure.Psi,
                on_way_home_started_psi = OnWayHomeStartedPressure.Psi,
                incident_started_psi = IncidentStartedPressure.Psi,
                finished_psi = FinishedPressure.Psi,
                location_reached_psi = LocationReachedPressure.Psi,
                withdrawal_psi = WithdrawalPressure.Psi,
                withdrawal_ack_psi = WithdrawalAckPressure.Psi
            };
        }
    }
}
