/*
 * Declares the contract for sending per-device notifications. Every Send method takes the device
 * serial number and firefighter name first, followed where relevant by the new value, such as
 * pressure in psi, battery level or remaining time. Implementations expose their serializer,
 * service bus and telemetry as settable properties, can be switched with IsEnabled, and are
 * disposable.
 */
using System;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Telemetry.Observer
{
    public interface INotifyHandler : IDisposable
    {
        bool IsEnabled { get; set; }
        /// <summary>
        /// Both sequence counters are read-only through this interface; NextSequentialNumber is an
        /// int and TelemetrySequentialStateNumber a ulong.
        /// </summary>
        int NextSequentialNumber { get; }
        ISerializer Serializer { get; set; }
        IServiceBus ServiceBus { get; set; }
        ITelemetry Telemetry { get; set; }
        ulong TelemetrySequentialStateNumber { get; }

        void SendDeviceNew(int serialNumber, String firefighterName, IIcm icm);
        void SendDeviceRemove(int serialNumber, String firefighterName);
        void SendTeamChange(int serialNumber, String firefighterName, ITeam team);
        void SendNameChange(int serialNumber, String firefighterName, String name);
        void SendPressureChange(int serialNumber, String firefighterName, double newPressureInPsi);
        void SendPressureAlarm(int serialNumber, String firefighterName, double newPressureInPsi);
        void SendPressureAlarmNone(int serialNumber, String firefighterName, double newPressureInPsi);
        void SendAlarmMandown(int serialNumber, String firefighterName);
        void SendAlarmMandownReset(int serialNumber, String firefighterName);
        void SendAlarmManual(int serialNumber, String firefighterName);
        void SendAlarmManualReset(int serialNumber, String firefighterName);
        void SendAlarmBattery(int serialNumber, String firefighterName);
        void SendAlarmRemainingTime(int serialNumber, String firefighterName);
        void SendBatteryChange(int serialNumber, String firefighterName, Byte newBatteryLevel);
        void SendLinkLostRadio(int serialNumber, String firefighterName);
        void SendLinkLostRadioReset(int serialNumber, String firefighterName);
        void SendStartBreathing(int serialNumber, String firefighterName, double pressureInPsi);
        /// <summary>
        /// Incident and evacuation changes each go through one method that takes the state as a
        /// parameter, unlike alarms, which have separate set and reset methods.
        /// </summary>
        void SendIncidentState(int serialNumber, String firefighterName, IcmIncidentState incidentState);
        /// <summary>
        /// Passing EvacuationStarted is the same as passing REQUESTED, since both have value 1.
        /// </summary>
        void SendEvacuation(int serialNumber, String firefighterName, TelemetryStateIcmEvacuation evacuation);
        void SendRelayed(int serialNumber, String firefighterName);
        void SendRelayedReset(int serialNumber, String firefighterName);
        void SendTimeRemainingChange(int serialNumber, String firefighterName, Byte timeRemaining);
        void SendWithdrawalNone(int serialNumber, String firefighterName);
        void SendWithdrawalAlarm(int serialNumber, String firefighterName);
        void SendWithdrawalAcknowledged(int serialNumber, String firefighterName);
    }
}
