/*
 * Keeps a cylinder's start, maximum, alarm, current and delta pressures as lock-guarded pressure
 * objects that share this device's Lock, and re-raises each one's change events under the owning
 * property name. Static presets fill in one of five cylinder sizes and compute the alarm pressure
 * from the static ComplianceMode at the moment they run, so a later mode change leaves existing
 * cylinders as they are. ToProtoBuf and FromProtoBuf move every value through psi fields plus a
 * numeric pressure type, and hand the nested history to CylinderHistory. Dispose releases that
 * history after the base cleanup.
 */
namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using Elronex.AlphaService.Telemetry.Messages;
    using Elronex.Device.AlphaBase.Messages;
    using Library;

    public class Cylinder : DeviceBase, ICylinder, IProtoBuf<TelemetryStateCylinder>
    {
        /// <summary>
        /// Factors are multiplied by the cylinder's full pressure. For example, HighPressure's
        /// default case gives 300 bar × 0.35 = 105 bar.
        /// </summary>
        public static readonly double AlarmFactorCompliant = 0.35;
        public static readonly double AlarmFactorNonCompliant = 0.25;
        public static readonly double AlarmFactorNfpa2024Psi4500 = 0.31;
        public static readonly double AlarmFactorNfpa2024Psi5500 = 0.29;
        public static readonly double AlarmFactorNfpa2024Default = 0.33;
        /// <summary>
        /// Selects which alarm rule the preset methods below apply.
        /// </summary>
        public enum ComplianceModes
        {
            LowNfpa,
            HighNfpa,
            LowEnNonUk,
            HighEnUk,
            Nfpa2024
        }

        /// <summary>
        /// Static and shared by every cylinder. The default HighNfpa has no case of its own and
        /// falls into each preset's default branch.
        /// </summary>
        public static ComplianceModes ComplianceMode { get; set; } = ComplianceModes.HighNfpa;

        // Pressure thresholds in EN alarm region
        public static readonly int PressureThresholdEnAlarmBarNonUk = 60;
        /// <summary>
        /// EN thresholds are always assigned in bar, even by presets that set their other values in
        /// psi.
        /// </summary>
        public static readonly int PressureThresholdEnAlarmBarUk = 84;
        // Pressure thresholds in NFPA alarm region
        public static readonly int PressureThresholdNfpaAlarmPsi5500 = 1925;
        /// <summary>
        /// Fixed psi alarm values that the default branch of the matching preset uses.
        /// </summary>
        public static readonly int PressureThresholdNfpaAlarmPsi4500 = 1575;
        public static readonly int PressureThresholdNfpaAlarmPsi3000 = 1050;
        public static readonly int PressureThresholdNfpaAlarmPsi2216 = 780;

        /// <summary>
        /// All five pressure objects wrap this device's Lock, so their reads and writes serialise
        /// on one ReaderWriterLockSlim.
        /// </summary>
        public Cylinder()
        {
            StartPressure = new PressurePsiBasedSecure(Lock);
            MaxPressure = new PressurePsiBasedSecure(Lock);
            AlarmPressure = new PressurePsiBasedSecure(Lock);
            CurrentPressure = new PressurePsiBasedSecure(Lock);
            // DeltaPressure is the only pressure given a starting value here, 10 bar.
            DeltaPressure = new PressurePsiBasedSecure(Lock) { Bar = 10 };

            ((INotifyPropertyChanging)StartPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("StartPressure", (IPressure)sender);
            ((INotifyPropertyChanged)StartPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("StartPressure", (IPressure)sender);

            ((INotifyPropertyChanging)MaxPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("MaxPressure", (IPressure)sender);
            ((INotifyPropertyChanged)MaxPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("MaxPressure", (IPressure)sender);

            ((INotifyPropertyChanging)AlarmPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("AlarmPressure", (IPressure)sender);
            ((INotifyPropertyChanged)AlarmPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("AlarmPressure", (IPressure)sender);

            ((INotifyPropertyChanging)CurrentPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("CurrentPressure", (IPressure)sender);
            ((INotifyPropertyChanged)CurrentPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("CurrentPressure", (IPressure)sender);

            ((INotifyPropertyChanging)DeltaPressure).PropertyChanging += (sender, args) => NotifyPropertyPressureChanging("DeltaPressure", (IPressure)sender);
            ((INotifyPropertyChanged)DeltaPressure).PropertyChanged += (sender, args) => NotifyPropertyPressureChanged("DeltaPressure", (IPressure)sender);

            // The cylinder owns this history, and Dispose releases it.
            History = new CylinderHistory();
        }

        /// <summary>
        /// Base cleanup runs first. The null check and reset make a second Dispose skip the
        /// history.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (History != null)
            {
                (History as IDisposable).Dispose();
                History = null;
            }
        }

        public IPressure StartPressure { get; private set; }
        public IPressure MaxPressure { get; private set; }
        public IPressure AlarmPressure { get; private set; }
        public IPressure CurrentPressure { get; private set; }
        /// <summary>
        /// The setter is internal, so code in this assembly can replace the object. A replacement
        /// would not carry the event forwarding set up in the constructor.
        /// </summary>
        public IPressure DeltaPressure { get; internal set; }

        /// <summary>
        /// ToProtoBuf serialises this as a uint, and FromProtoBuf casts it back.
        /// </summary>
        public IcmSerialNumberAndSettingsResponse.cylinder_pressure CylinderPressureType { get; set; }

        public ICylinderHistory History { get; private set; }

        /// <summary>
        /// Each Create method applies a preset to a new cylinder and then sets CurrentPressure to
        /// MaxPressure, so the cylinder starts full.
        /// </summary>
        public static ICylinder CreateHighPressure()
        {
            var cylinder = HighPressure(new Cylinder());
            cylinder.CurrentPressure.Psi = cylinder.MaxPressure.Psi;
            return cylinder;
        }

        public static ICylinder CreateHighPressure5500()
        {
            var cylinder = HighPressure5500(new Cylinder());
            cylinder.CurrentPressure.Psi = cylinder.MaxPressure.Psi;
            return cylinder;
        }

        public static ICylinder CreateHighPressureUsVersion()
        {
            var cylinder = HighPressureUsVersion(new Cylinder());
            cylinder.CurrentPressure.Psi = cylinder.MaxPressure.Psi;
            return cylinder;
        }

        public static ICylinder CreateMediumPressure()
        {
            var cylinder = MediumPressure(new Cylinder());
            cylinder.CurrentPressure.Psi = cylinder.MaxPressure.Psi;
            return cylinder;
        }

        public static ICylinder CreateLowPressure()
        {
            var cylinder = LowPressure(new Cylinder());
            cylinder.CurrentPressure.Psi = cylinder.MaxPressure.Psi;
            return cylinder;
        }

        /// <summary>
        /// Changes the given cylinder in place and returns the same instance, as a 300 bar preset
        /// of type HP. Alarm values: LowNfpa 300 × 0.25 = 75 bar, HighEnUk 84 bar, LowEnNonUk 60
        /// bar, Nfpa2024 300 × 0.33 = 99 bar, and otherwise 105 bar.
        /// </summary>
        public static ICylinder HighPressure(ICylinder cylinder)
        {
            cylinder.StartPressure.Bar = 300;
            cylinder.MaxPressure.Bar = 300;

            switch (ComplianceMode)
            {
                case ComplianceModes.LowNfpa:
                    cylinder.AlarmPressure.Bar = (300 * AlarmFactorNonCompliant);
                    break;

                case ComplianceModes.HighEnUk:
                    cylinder.AlarmPressure.Bar = PressureThresholdEnAlarmBarUk;
                    break;

                case ComplianceModes.LowEnNonUk:
                    cylinder.AlarmPressure.Bar = PressureThresholdEnAlarmBarNonUk;
                    break;

                case ComplianceModes.Nfpa2024:
                    cylinder.AlarmPressure.Bar = (300 * AlarmFactorNfpa2024Default);
                    break;

                default:
                    cylinder.AlarmPressure.Bar = (300 * AlarmFactorCompliant);
                    break;
            }
            
            cylinder.CylinderPressureType = IcmSerialNumberAndSettingsResponse.cylinder_pressure.HP;

            return cylinder;
        }

        /// <summary>
        /// A 4500 psi preset, also of type HP. LowNfpa gives 4500 × 0.25 = 1125 psi and Nfpa2024
        /// gives 4500 × 0.31 = 1395 psi. The EN modes set bar as above, and the default is the
        /// fixed 1575 psi.
        /// </summary>
        public static ICylinder HighPressureUsVersion(ICylinder cylinder)
        {
            cylinder.StartPressure.Psi = 4500;
            cylinder.MaxPressure.Psi = 4500;

            switch (ComplianceMode)
            {
                case ComplianceModes.LowNfpa:
                    cylinder.AlarmPressure.Psi = (4500 * AlarmFactorNonCompliant);
                    break;

                case ComplianceModes.HighEnUk:
                    cylinder.AlarmPressure.Bar = PressureThresholdEnAlarmBarUk;
                    break;

                case ComplianceModes.LowEnNonUk:
                    cylinder.AlarmPressure.Bar = PressureThresholdEnAlarmBarNonUk;
                    break;

                case ComplianceModes.Nfpa2024:
                    cylinder.AlarmPressure.Psi = (4500 * AlarmFactorNfpa2024Psi4500);
                    break;

                default:
                    cylinder.AlarmPressure.Psi = PressureThresholdNfpaAlarmPsi4500;
                    break;
            }
            
            cylinder.CylinderPressureType = IcmSerialNumberAndSettingsResponse.cylinder_pressure.HP;

            return cylinder;
        }

        /// <summary>
        /// A 5500 psi preset of type HPU. Nfpa2024 uses its own factor, 5500 × 0.29 = 1595 psi.
        /// LowNfpa gives 1375 psi, and the default is 1925 psi.
        /// </summary>
        public static ICylinder HighPressure5500(ICylinder cylinder)
        {
            cylinder.StartPressure.Psi = 5500;
            cylinder.MaxPressure.Psi = 5500;

            switch (ComplianceMode)
            {
                case ComplianceModes.LowNfpa:
                    cylinder.AlarmPressure.Psi = (5500 * AlarmFactorNonCompliant);
                    break;

                case ComplianceModes.HighEnUk:
                    cylinder.AlarmPressure.Bar = PressureThresholdEnAlarmBarUk;
                    break;

                case ComplianceModes.LowEnNonUk:
                    cylinder.AlarmPressure.Bar = PressureThresholdEnAlarmBarNonUk;
                    break;

                case ComplianceModes.Nfpa2024:
                    cylinder.AlarmPressure.Psi = (5500 * AlarmFactorNfpa2024Psi5500);
                    break;

                default:
                    cylinder.AlarmPressure.Psi = PressureThresholdNfpaAlarmPsi5500;
                    break;
            }

            cylinder.CylinderPressureType = IcmSerialNumberAndSettingsResponse.cylinder_pressure.HPU;

            return cylinder;
        }

        /// <summary>
        /// A 3000 psi preset of type MP. LowNfpa gives 750 psi, Nfpa2024 gives 3000 × 0.33 = 990
        /// psi, and the default is 1050 psi.
        /// </summary>
        public static ICylinder MediumPressure(ICylinder cylinder)
        {
            cylinder.StartPressure.Psi = 3000;
            cylinder.MaxPressure.Psi = 3000;

            switch (ComplianceMode)
            {
                case ComplianceModes.LowNfpa:
                    cylinder.AlarmPressure.Psi = (3000 * AlarmFactorNonCompliant);
                    break;

                case ComplianceModes.HighEnUk:
                    cylinder.AlarmPressure.Bar = PressureThresholdEnAlarmBarUk;
                    break;

                case ComplianceModes.LowEnNonUk:
                    cylinder.AlarmPressure.Bar = PressureThresholdEnAlarmBarNonUk;
                    break;

                case ComplianceModes.Nfpa2024:
                    cylinder.AlarmPressure.Psi = (3000 * AlarmFactorNfpa2024Default);
                    break;

                default:
                    cylinder.AlarmPressure.Psi = PressureThresholdNfpaAlarmPsi3000;
                    break;
            }

            cylinder.CylinderPressureType = IcmSerialNumberAndSettingsResponse.cylinder_pressure.MP;

            return cylinder;
        }

        /// <summary>
        /// A 2216 psi preset of type LP. LowNfpa gives 554 psi, Nfpa2024 gives 2216 × 0.33 ≈ 731.3
        /// psi, and the default is 780 psi.
        /// </summary>
        public static ICylinder LowPressure(ICylinder cylinder)
        {
            cylinder.StartPressure.Psi = 2216;
            cylinder.MaxPressure.Psi = 2216;

            switch (ComplianceMode)
            {
                case ComplianceModes.LowNfpa:
                    cylinder.AlarmPressure.Psi = (2216 * AlarmFactorNonCompliant);
                    break;

                case ComplianceModes.HighEnUk:
                    cylinder.AlarmPressure.Bar = PressureThresholdEnAlarmBarUk;
                    break;

                case ComplianceModes.LowEnNonUk:
                    cylinder.AlarmPressure.Bar = PressureThresholdEnAlarmBarNonUk;
                    break;

                case ComplianceModes.Nfpa2024:
                    cylinder.AlarmPressure.Psi = (2216 * AlarmFactorNfpa2024Default);
                    break;

                default:
                    cylinder.AlarmPressure.Psi = PressureThresholdNfpaAlarmPsi2216;
                    break;
            }

            cylinder.CylinderPressureType = IcmSerialNumberAndSettingsResponse.cylinder_pressure.LP;

            return cylinder;
        }

        /// <summary>
        /// The cast throws InvalidCastException for any message that is not a
        /// TelemetryStateCylinder. Because the method is virtual, subclasses may read the message
        /// differently.
        /// </summary>
        public virtual void FromProtoBuf(IExtensible protoBuf)
        {
            FromProtoBuf((TelemetryStateCylinder)protoBuf);
        }

        /// <summary>
        /// Explicit IPeripheral implementation that returns the typed message as IExtensible.
        /// </summary>
        IExtensible IPeripheral.ToProtoBuf()
        {
            return ToProtoBuf();
        }

        /// <summary>
        /// Populates a Cylinder from a ProtoBuff object
        /// </summary>
        /// <param name="protoBuf"></param>
        public void FromProtoBuf(TelemetryStateCylinder protoBuf)
        {
            // A null message throws on this first read. Each assignment takes the shared write
            // lock separately, so readers on other threads may see a mix of old and new values.
            StartPressure.Psi = protoBuf.start_pressure_psi;
            MaxPressure.Psi = protoBuf.max_pressure_psi;
            AlarmPressure.Psi = protoBuf.alarm_pressure_psi;
            CurrentPressure.Psi = protoBuf.current_pressure_psi;
            DeltaPressure.Psi = protoBuf.delta_pressure_psi;

            // C# enum casts do not validate, so a number with no named member is kept as it is. A
            // null history in the message is ignored by CylinderHistory.FromProtoBuf, which keeps
            // the old readings.
            CylinderPressureType = (IcmSerialNumberAndSettingsResponse.cylinder_pressure)protoBuf.cylinder_pressure_type;

            ((IProtoBuf<TelemetryStateCylinderHistory>)History).FromProtoBuf(protoBuf.history);
        }

        /// <summary>
        /// Converts a Cylinder to ProtoBuf
        /// </summary>
        /// <returns>Protobuf telemetry cylinder object</returns>
        public TelemetryStateCylinder ToProtoBuf()
        {
            // Each Psi read takes and releases the read lock on its own, so the fields are
            // captured one after another rather than as one atomic snapshot.
            TelemetryStateCylinder tsc = new TelemetryStateCylinder
            {
                start_pressure_psi = StartPressure.Psi,
                max_pressure_psi = MaxPressure.Psi,
                alarm_pressure_psi = AlarmPressure.Psi,
                current_pressure_psi = CurrentPressure.Psi,
                delta_pressure_psi = DeltaPressure.Psi,
                cylinder_pressure_type = (uint)CylinderPressureType,
                history = ((IProtoBuf<TelemetryStateCylinderHistory>)History).ToProtoBuf(),
            };
            return tsc;
        }

        #region "Private ..."

        /// <summary>
        /// Passes two fresh copies of the sender's current pressure. One is a PressureEventValue
        /// with both units. The other is a converted copy that is bar-based unless the name equals
        /// "Psi" in any letter case. Because both are new objects, later writes to the live
        /// pressure do not alter the event data.
        /// </summary>
        private void NotifyPropertyPressureChanging(string propertyName, IPressure senderPressure)
        {
            var pressure = !propertyName.Equals("Psi", StringComparison.OrdinalIgnoreCase)
                ? (IPressure)new PressureBarBased { Bar = senderPressure.Bar }
                : (IPressure)new PressurePsiBased { Psi = senderPressure.Psi };

            OnPropertyChanging(new PropertyChangingExEventArgs<IPressure>(propertyName, new PressureEventValue { Bar = senderPressure.Bar, Psi = senderPressure.Psi }, pressure));
        }

        /// <summary>
        /// Sends only a PressureEventValue holding both units, read from the sender when the
        /// handler runs.
        /// </summary>
        private void NotifyPropertyPressureChanged(string propertyName, IPressure senderPressure)
        {
            OnPropertyChanged(new PropertyChangedExEventArgs<IPressure>(propertyName, new PressureEventValue { Bar = senderPressure.Bar, Psi = senderPressure.Psi }));
        }

        #endregion
    }
}
