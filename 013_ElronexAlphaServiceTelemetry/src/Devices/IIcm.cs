/*
 * Contract for one ICM device. It covers identity, firefighter, team and seat, and evacuation, PAR
 * check, state and pass alarm messages. It also carries a series of nullable timestamps, remaining
 * time, incident state and the extra equipment attached. Methods change breathing state, add or
 * remove attachable devices, and adjust a correction applied to remaining time. The Can properties
 * let callers check whether an evacuation or PAR check action is currently allowed before issuing
 * it.
 */
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library;
using System;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry.Devices
{
    public interface IIcm : IDevice, INotifyPropertyChanging, INotifyPropertyChanged, IDisposable, IDeviceWithTeam, INotifyDisposing
    {
        #region Properties
        Guid Id { get; }
		string FirefighterName { get; set; }
		string TeamName { get; set; }
		/// <summary>
		/// Gets or sets the seat number.
		/// </summary>
		/// <value>
		/// The seat number.
		/// </value>
        string SeatNumber { get; set; }
        TelemetryStateIcmEvacuation Evacuation { get; set; }
        TelemetryStateIcmParCheck ParCheck { get; set; }      
        TelemetryStateIcmState State { get; set; }
        TelemetryStateIcmPassAlarm PassAlarm { get; set; }
		DateTime? StartedAt { get; set; }
		DateTime? CurrentStatusReceivedAt { get; set; }
		DateTime? LostLinkRecognizedAt { get; set; }
		DateTime? StartBreathingRecognizedAt { get; set; }
		DateTime? LocationReachedAt { get; set; }
		DateTime? PressureCalculatedAt { get; set; }
		TimeSpan RemainingTime { get; set; }
        TelemetryStateIcmDeviceType DeviceType { get; set; }
		int DeviceFeatures { get; set; }
        /// <summary>
        /// Read-only here; the state changes through SetIncidentState, and IncidentStateSetBy is
        /// likewise only readable.
        /// </summary>
        IcmIncidentState IncidentState { get; }
        IcmSetIncidentState IncidentStateSetBy { get; }
        TimeSpan? Duration { get; }
		DateTime? IncidentStartedAt { get; set; }
		DateTime? OnWayHomeStartedAt { get; set; }
		DateTime? FinishedAt { get; set; }
        bool HasLostLink { get; }
		IcmStatusFlag DeviceStatus { get; set; }
		/// <summary>
		/// These are nullable timestamps rather than flags; HasIcmAddableDevice returns the same
		/// DateTime? form for a given device kind.
		/// </summary>
		DateTime? HasTic { get; set; }
		DateTime? HasEscape { get; set; }
		DateTime? HasSecondman { get; set; }
		DateTime? HasPortable { get; set; }
		DateTime? HasChemicalProtectionSuite { get; set; }

		ThreadSafeObservableCollection<IPeripheral> Peripherals { get; }
		ThreadSafeObservableCollection<INotification> Notifications { get; }
		ThreadSafeObservableCollection<IIcmEvent> Events { get; }
		#endregion

		#region Methods
		/// <summary>
		/// Produces a copy whose depth is chosen by the CloneType argument.
		/// </summary>
		IIcm Clone(CloneType cloneType);

		void StartBreathing(DateTime timeOfBreathing);
		void StopBreathing();

		void AddDevice(IcmAddableDevices? addableDevice);
		void RemoveDevice(IcmAddableDevices? addableDevice);
		DateTime? HasIcmAddableDevice(IcmAddableDevices? addableDevice);

		/// <summary>
		/// Works together with the increment and reset methods below; the result is nullable, so
		/// callers must handle the no-value case.
		/// </summary>
		TimeSpan? GetCorrectedRemainingTime();
		void IncrementRemainingTimeCorrection();
		void ResetRemainingTimeCorrection();

		bool CanEvacuate { get; }
		bool CanConfirmEvacuation { get; }
		bool CanRequestParCheck { get; }
		bool CanConfirmParCheck { get; }

		void SetIncidentState(IcmIncidentState newIncidentState);
		#endregion
	}
}
