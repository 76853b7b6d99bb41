/*
 * Applies incoming ICM status messages from the service bus to the Altair peripheral of the
 * matching observed AlphaScout device. HandleIcmStatus looks up the device by its vcn, handles a
 * disconnect flag, then creates or replaces the Altair peripheral and passes each optional payload
 * section to its own handler. The handlers share the Altair's Sensors list: the sensor
 * configuration builds it position by position, and later measurements write into those same
 * positions. Several handlers set DeviceStatus, so the last payload handled in a message decides
 * the final status.
 */
using ServiceBusMessages = Elronex.Device.AlphaBase.Messages;
namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elronex.AlphaService.Telemetry.Devices;
    using Elronex.AlphaService.Telemetry.Devices.Peripherals;
    using Elronex.AlphaService.Telemetry.Devices.Handhelds;
    using Elronex.AlphaService.Telemetry.ProtoTypes.Extensions;
    using Elronex.Library.Extensions;
    using Elronex.ServiceBus;

    public class ConnectedDeviceAlphaScoutObserverAltair : ConnectedDeviceIcmObserverBase<IAlphaScout>

    {
        protected override void SubscribeServiceBus()
        {
            // Status messages are received on this observer's listening endpoint and handled by
            // HandleIcmStatus.
            this.ServiceBus.Subscribe<ServiceBusMessages.IcmStatus>(this.GetListeningEndpointName(), this.HandleIcmStatus);
        }

        private void HandleIcmStatus(IMessageArgs arguments, ServiceBusMessages.IcmStatus message)
        {
            // Messages for a vcn that no observed device has are dropped without any change.
            var icm = GetIcmByVcn(message.vcn);
            if (icm == null)
            {
                return;
            }

            var altair = icm.Peripherals.FirstOfTypeOrNull<IAltair>();
            // The disconnect flag is checked before payload validity, so it marks an existing
            // Altair as disconnected even when the message carries no Altair payload. The
            // peripheral stays in the list.
            if (message.AlarmStatus.Contains(ServiceBusMessages.IcmStatusFlag.DeviceNotConnected))
            {
                if (altair != null)
                {
                    altair.IsConnected = false;
                }
                return;
            }

            // Without at least one Altair payload no peripheral is created, and an existing one is
            // not marked connected.
            if (!this.ContainsValidAltairMessage(message))
            {
                return;
            }

            if (altair == null)
            {
                altair = new Altair();
                icm.Peripherals.Add(altair);
            }
            else if (message.content_altair_sensor_configuration != null)
            {
                icm.Peripherals.Remove(altair);
                altair = new Altair();
                icm.Peripherals.Add(altair);
            }

            altair.IsConnected = true;

            // Order matters. The configuration comes first so that a measurement in the same
            // message finds its sensors, and the measurement comes last so its status wins. For
            // example, configuration plus measurement ends in Measure, while calibration plus wait
            // ends in WarmUpMode.
            this.HandleAltairSensorConfiguration(icm, altair, message.content_altair_sensor_configuration);
            this.HandleAltairCalibration(icm, altair, message.content_altair_calibration);
            this.HandleAltairSerialId(icm, altair, message.content_altair_serial_id);
            this.HandleAltairWait(icm, altair, message.content_altair_wait);
            this.HandleAltairMeasurement(icm, altair, message.content_altair_measurement);
        }

        private void HandleAltairSensorConfiguration(IAlphaScout icm, IAltair altair, ServiceBusMessages.IcmStatus.PayloadContentAltairSensorConfiguration content)
        {
            if (content == null)
            {
                return;
            }

            this.Logger.Trace(FormatLogText(icm, "receiving altair sensor configuration"));
            altair.AlarmStatus = content.AlarmStatus;
            altair.DeviceStatus = AltairStatus.WarmUpMode;
            // The list is rebuilt so that each index matches the payload's sensor position.
            altair.Sensors.Clear();
            for (int i = 0; i < content.sensor_values.Count; i++)
            {
                // A value of zero or less means no sensor at that slot. For example, [3, 0, 5]
                // yields [sensor 3, null, sensor 5], with Count 3.
                if (content.sensor_values[i] > 0)
                {
                    var sensor = new AltairSensor
                    {
                        GasType = content.sensor_values[i]
                    };
                    this.Logger.Trace(FormatLogText(icm, "adding new altair sensor: {0}", sensor.GasType));
                    altair.Sensors.Add(sensor);
                }
                else
                {
                    // add null value to have a placeholder for the correct order of sensors
                    this.Logger.Trace(FormatLogText(icm, "adding empty placeholder for non-existent altair sensor at position: {0}", i));
                    altair.Sensors.Add(null);
                }
            }

            // Alarms beyond the configured slots are ignored, and placeholder slots are skipped.
            for (int i = 0; i < Math.Min(content.sensor_alarms.Count, altair.Sensors.Count); i++)
            {
                if (altair.Sensors[i] != null)
                {
                    altair.Sensors[i].AlarmStatus = content.sensor_alarms[i];
                }
            }
        }

        private void HandleAltairCalibration(IAlphaScout icm, IAltair altair, ServiceBusMessages.IcmStatus.PayloadContentAltairCalibration content)
        {
            if (content == null)
            {
                return;
            }

            this.Logger.Trace(FormatLogText(icm, "receiving altair calibration"));
            altair.DeviceStatus = AltairStatus.Calibrating;
        }

        private void HandleAltairMeasurement(IAlphaScout icm, IAltair altair, ServiceBusMessages.IcmStatus.PayloadContentAltairMeasurement content)
        {
            if (content == null)
            {
                return;
            }

            this.Logger.Trace(FormatLogText(icm, "receiving altair measurement"));
            altair.AlarmStatus = content.AlarmStatus;
            // Only an empty list gives Unknown. A configuration of all non-positive values still
            // has placeholder slots, so the status becomes Measure but no values are stored.
            altair.DeviceStatus = altair.Sensors.Count == 0 ? AltairStatus.Unknown : AltairStatus.Measure;
            if (altair.DeviceStatus == AltairStatus.Unknown)
            {
                this.Logger.Warn(FormatLogText(icm, "altair measurement values ignored -> device configuration still missing"));
                return;
            }

            // Values past the configured slot count are dropped. Positions line up with the
            // configuration's indexes.
            for (int i = 0; i < Math.Min(content.sensor_values.Count, altair.Sensors.Count); i++)
            {
                if (altair.Sensors[i] != null)
                {
                    altair.Sensors[i].RawValue = content.sensor_values[i];
                }
            }
            for (int i = 0; i < Math.Min(content.sensor_alarms.Count, altair.Sensors.Count); i++)
            {
                if (altair.Sensors[i] != null)
                {
                    altair.Sensors[i].AlarmStatus = content.sensor_alarms[i];
                }
            }
        }

        private void HandleAltairSerialId(IAlphaScout icm, IAltair altair, ServiceBusMessages.IcmStatus.PayloadContentAltairSerialId content)
        {
            if (content == null)
            {
                return;
            }

            this.Logger.Trace(FormatLogText(icm, "receiving altair serial id"));
            // A serial id payload also overwrites the device-level alarm status.
            altair.AlarmStatus = content.AlarmStatus;
            altair.SerialId = content.serial_id;
        }

        private void HandleAltairWait(IAlphaScout icm, IAltair altair, ServiceBusMessages.IcmStatus.PayloadContentAltairWait content)
        {
            if (content == null)
            {
                return;
            }

            this.Logger.Trace(FormatLogText(icm, "receiving altair wait"));
            altair.DeviceStatus = AltairStatus.WarmUpMode;
        }

        private bool ContainsValidAltairMessage(ServiceBusMessages.IcmStatus message)
        {
            // True when at least one of the five Altair payload sections is present.
            return message.content_altair_sensor_configuration != null ||
                message.content_altair_calibration != null ||
                message.content_altair_serial_id != null ||
                message.content_altair_wait != null ||
                message.content_altair_measurement != null;
        }

        private IAlphaScout GetIcmByVcn(int vcn)
        {
            // Returns the first device with this vcn, or null when none matches.
            return this.ObservedObjects.FirstOrDefault(icm => icm.Vcn == vcn);
        }
    }

}
