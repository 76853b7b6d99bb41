namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;

	using Elronex.AlphaService.Telemetry.Devices;
	using Elronex.AlphaService.Telemetry.Devices.Handhelds;
	using Elronex.Device.AlphaBase.Messages;
	using Elronex.Library.Components;
	using Elronex.Library.Extensions;
	using Elronex.Library.Threading;

	using Peripherals = Elronex.AlphaService.Telemetry.Devices.Peripherals;

	/// <summary>
	/// Creates notifications for <see cref="Peripherals.IAltair"/> objects.
	/// </summary>
	public class NotificationAltairObserver : ObserverBase<Peripherals.IAltair>
	{
		#region private constants
		
		/// <summary>
		/// Property names compared against PropertyChangedEventArgs.PropertyName; they must match
		/// the observed property names exactly, or the handlers never run.
		/// </summary>
		private const string AlarmStatusProperty = "AlarmStatus";
		private const string IsConnectedProperty = "IsConnected";

		#endregion

		#region private service variables

		/// <summary>
		/// Maps a <see cref="Peripherals.AltairNotificationType"/> to a severity.
		/// <br/>
		/// If a <see cref="Peripherals.AltairNotificationType"/> is not in this dictionary the severity is set to <see cref="Severity.Information"/>.
		/// </summary>
		private readonly IDictionary<Peripherals.AltairNotificationType, Severity> _notificationSeverity = new Dictionary<Peripherals.AltairNotificationType, Severity>
		{
			{ Peripherals.AltairNotificationType.BatteryLow, Severity.Warning },
			{ Peripherals.AltairNotificationType.PumpFailure, Severity.Warning },
			{ Peripherals.AltairNotificationType.SensorSignalFailure, Severity.Warning },
			{ Peripherals.AltairNotificationType.SensorHighAlarm, Severity.Alarm },
			{ Peripherals.AltairNotificationType.SensorLowAlarm, Severity.Warning },
			{ Peripherals.AltairNotificationType.LackOfMotionAlarm, Severity.Alarm },
			{ Peripherals.AltairNotificationType.Lost, Severity.Warning }
		};

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="backgroundTimer">A <see cref="IBackgroundTimer"/> to observe for changes in the current date and time and timing</param>
		public NotificationAltairObserver(IBackgroundTimer backgroundTimer)
		{ }

		#endregion

		#region IObserver implementation

		/// <inheritdoc/>
		public override void Attach(Peripherals.IAltair objectToObserve)
		{
			// The base attaches first, so the Altair is in ObservedObjects before any sensor event
			// can look it up in OnSensorPropertyChanged.
			base.Attach(objectToObserve);

			// Sensors added or removed later are picked up through this event; the call after it
			// hooks the sensors already present.
			objectToObserve.Sensors.CollectionChanged += OnSensorsCollectionChanged;
			// The whole current sensor list is passed as the new items, so each existing sensor is
			// hooked just as a newly added one would be.
			OnSensorsCollectionChanged(objectToObserve, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, objectToObserve.Sensors));
		}

		/// <inheritdoc/>
		public override void Detach(Peripherals.IAltair objectToUnregisterFrom)
		{
			// After the base detach the Altair is no longer in ObservedObjects, so sensor events
			// arriving from now on are dropped by OnSensorPropertyChanged.
			base.Detach(objectToUnregisterFrom);

			objectToUnregisterFrom.Sensors.CollectionChanged -= OnSensorsCollectionChanged;
			// Unhooks every sensor still in the collection, so no sensor keeps a handler on this
			// observer after detach.
			OnSensorsCollectionChanged(objectToUnregisterFrom, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, objectToUnregisterFrom.Sensors));
		}

		#endregion

		#region event handler implementation

		/// <summary>
		/// Handles a <see cref="ObservableCollection{IAltairSensor}.CollectionChanged"/> event triggered by a <see cref="ObservableCollection{IAltairSensor}"/> object.
		/// </summary>
		/// <param name="sender">The object that triggered the event.</param>
		/// <param name="e">The event data.</param>
		protected virtual void OnSensorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Remove and Add are handled. Reset, Replace and Move change no subscriptions, so
			// sensors swapped in by those actions stay unhooked.
			if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
			{
				// Only AltairSensor instances are unhooked, matching the type hooked in the Add
				// branch.
				e.OldItems
					.OfType<Peripherals.AltairSensor>()
					.Where(item => item != null)
					.ForEach(item => item.PropertyChanged -= OnSensorPropertyChanged);
			}
			else if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
			{
				// Each added sensor gets the handler once per Add event. Hooking the same sensor
				// twice would double every alarm update for it.
				e.NewItems
					.OfType<Peripherals.AltairSensor>()
					.Where(item => item != null)
					.ForEach(item => item.PropertyChanged += OnSensorPropertyChanged);
			}
		}

		/// <summary>
		/// Triggered when a <see cref="IObservableObject.PropertyChanged"/> event was triggered by a <see cref="Peripherals.AltairSensor"/> object.
		/// </summary>
		/// <param name="sender">The object that triggered the event.</param>
		/// <param name="e">The event data.</param>
		private void OnSensorPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The sender carries no link to its Altair, so the owning Altair is found by searching
			// every observed device. If no observed device holds the sensor, the event is ignored.
			var altairOfSensor = ObservedObjects.FirstOrDefault(altair => altair.Sensors.Contains(sender));
			if (altairOfSensor == null)
			{
				return;
			}

			var altairSensor = sender as Peripherals.IAltairSensor;

			// Only AlarmStatus changes on a sensor lead to notification work; all other sensor
			// properties are ignored.
			if (e.PropertyName == AlarmStatusProperty)
			{
				SensorAlarmStatusChanged(altairOfSensor, altairSensor);
			}
		}

		/// <summary>
		/// Triggered when a <see cref="IObservableObject.PropertyChanged"/> event was triggered by a <see cref="Peripherals.IAltair"/> object.
		/// </summary>
		/// <param name="sender">The object that triggered the event.</param>
		/// <param name="e">The event data.</param>
		protected override void OnPropertyChanged(Peripherals.IAltair sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case AlarmStatusProperty:
					AlarmStatusChanged(sender);
					break;
				case IsConnectedProperty:
					IsConnectedChanged(sender);
					break;
			}
		}

		#endregion

		#region private methods

		/// <summary>
		/// Creates a notification for the <see cref="Peripherals.IAltair"/>.
		/// </summary>
		/// <param name="altair">The already loaded <see cref="Peripherals.IAltair"/>.</param>
		/// <param name="notificationType">The notification type to create.</param>
		/// <param name="sensor">The sensor for the notification, or null.</param>
		/// <returns>A new <see cref="Peripherals.AltairNotification"/>, or null if no ICM holds the <see cref="Peripherals.IAltair"/>.</returns>
		protected virtual Peripherals.AltairNotification CreateNotification(Peripherals.IAltair altair, Peripherals.AltairNotificationType notificationType, Peripherals.IAltairSensor sensor = null)
		{
			// Walks nodes, then base stations, then ICMs to find the ICM carrying this Altair.
			// Without one there is no firefighter or team to report, so no notification is made.
			var icmOfAltair = Telemetry.Nodes.SelectMany(node => node.BaseStations).SelectMany(node => node.Icms).FirstOrDefault(icm => icm.Peripherals.Contains(altair));
			if (icmOfAltair == null)
			{
				return null;
			}

			// A team is optional. When no team lists the ICM's id, the notification's Team stays
			// null.
			var teamOfIcm = Telemetry.Teams.FirstOrDefault(team => team.Devices.Contains(icmOfAltair.Id));

			// Team and ICM are stored as shallow clones, so the notification holds its own
			// snapshot rather than the live objects. Types missing from _notificationSeverity get
			// Severity.Information.
			return new Peripherals.AltairNotification
			{
				Id = Guid.NewGuid(),
				CreatedAt = DateTime.Now,
				NotificationType = notificationType,
				Severity = _notificationSeverity.ContainsKey(notificationType) ? _notificationSeverity[notificationType] : Severity.Information,
				Team = teamOfIcm != null ? teamOfIcm.Clone(Helper.CloneType.Shallow) : null,
				Icm = icmOfAltair.Clone(Helper.CloneType.Shallow),
				Sensor = sensor
			};
		}

		/// <summary>
		/// Gets all <see cref="Peripherals.AltairNotification"/> for a <see cref="Peripherals.AltairNotificationType"/>.
		/// </summary>
		/// <param name="altair">The <see cref="Peripherals.IAltair"/>.</param>
		/// <param name="notificationType">The notification type.</param>
		/// <returns>All <see cref="Peripherals.AltairNotification"/>.</returns>
		protected virtual IEnumerable<Peripherals.AltairNotification> NotificationsByType(Peripherals.IAltair altair, Peripherals.AltairNotificationType notificationType)
		{
			return altair
				.Notifications
				.OfType<Peripherals.AltairNotification>()
				.Where(item => item.NotificationType == notificationType);
		}

		/// <summary>
		/// Gets all <see cref="Peripherals.AltairNotification"/> for a <see cref="Peripherals.AltairSensor"/>.
		/// </summary>
		/// <param name="altair">The <see cref="Peripherals.IAltair"/>.</param>
		/// <param name="sensor">The <see cref="Peripherals.AltairSensor"/>.</param>
		/// <returns>All <see cref="Peripherals.AltairNotification"/>.</returns>
		protected virtual IEnumerable<Peripherals.AltairNotification> NotificationsBySensor(Peripherals.IAltair altair, Peripherals.IAltairSensor sensor)
		{
			// Matches on gas type only, not on notification type. Any sensor notification for the
			// same gas counts, whichever alarm level it was raised for.
			return altair
				.Notifications
				.OfType<Peripherals.AltairNotification>()
				.Where(item => item.Sensor != null && item.Sensor.GasType == sensor.GasType);
		}

		/// <summary>
		/// Adds a <see cref="Peripherals.AltairNotification"/> if the <see cref="Peripherals.AltairNotification"/> does not already exist.
		/// </summary>
		/// <param name="altair">The <see cref="Peripherals.IAltair"/> that receives a notification.</param>
		/// <param name="notificationType">The <see cref="Peripherals.AltairNotificationType"/> to create.</param>
		protected virtual void AddNotification(Peripherals.IAltair altair, Peripherals.AltairNotificationType notificationType)
		{
			// At most one notification per type. A repeated add of the same type while one is open
			// does nothing.
			if (!NotificationsByType(altair, notificationType).Any())
			{
				var notification = CreateNotification(altair, notificationType, null);
				if (notification != null)
				{
					altair.Notifications.Add(notification);
					Logger.Info("altair {0} [{1}]: {2} - notification added", altair.SerialId, notification.Icm.FirefighterName, notificationType);
				}
			}
		}

		/// <summary>
		/// Adds a <see cref="Peripherals.AltairNotification"/> if the <see cref="Peripherals.AltairNotification"/> does not already exist.
		/// </summary>
		/// <param name="altair">The <see cref="Peripherals.IAltair"/> that receives a notification.</param>
		/// <param name="notificationType">The <see cref="Peripherals.AltairNotificationType"/> to create.</param>
		/// <param name="sensor">The <see cref="Peripherals.AltairSensor"/> for the notification.</param>
		protected virtual void AddNotification(Peripherals.IAltair altair, Peripherals.AltairNotificationType notificationType, Peripherals.IAltairSensor sensor)
		{
			// At most one notification per gas type. A second alarm for the same gas is skipped
			// until the first is removed.
			if (!NotificationsBySensor(altair, sensor).Any())
			{
				var notification = CreateNotification(altair, notificationType, sensor);
				if (notification != null)
				{
					altair.Notifications.Add(notification);
					Logger.Info("altair {0} [{1}]: {2} - notification added", altair.SerialId, notification.Icm.FirefighterName, notificationType);
				}
			}
		}

		/// <summary>
		/// Removes all <see cref="Peripherals.AltairNotification"/> with the <see cref="Peripherals.AltairNotificationType"/>.
		/// </summary>
		/// <param name="altair">The <see cref="Peripherals.IAltair"/> that has all <see cref="Peripherals.AltairNotification"/>.</param>
		/// <param name="notificationType">The <see cref="Peripherals.AltairNotificationType"/> to remove.</param>
		protected virtual void RemoveNotification(Peripherals.IAltair altair, Peripherals.AltairNotificationType notificationType)
		{
			// Copied to a list before removing so the query does not enumerate Notifications while
			// it is being changed.
			var notificationsToRemove = NotificationsByType(altair, notificationType).ToList();
			if (notificationsToRemove.Any())
			{
				altair.Notifications.RemoveRange(notificationsToRemove);
				Logger.Info("altair {0}: {1} - notification removed", altair.SerialId, notificationType);
			}
		}

		/// <summary>
		/// Removes all <see cref="Peripherals.AltairNotification"/> with the <see cref="Peripherals.IAltairSensor"/>.
		/// </summary>
		/// <param name="altair">The <see cref="Peripherals.IAltair"/> that has all <see cref="Peripherals.AltairNotification"/>.</param>
		/// <param name="sensor">The <see cref="Peripherals.AltairSensor"/> to remove.</param>
		protected virtual void RemoveNotification(Peripherals.IAltair altair, Peripherals.IAltairSensor sensor)
		{
			// Copied to a list before removing, for the same reason as the type-based removal.
			var notificationsToRemove = NotificationsBySensor(altair, sensor).ToList();
			if (notificationsToRemove.Any())
			{
				altair.Notifications.RemoveRange(notificationsToRemove);
				Logger.Info("altair {0} [gas type {1}]: notification removed", altair.SerialId, sensor.GasType);
			}
		}

		/// <summary>
		/// Creates a notification for the <see cref="Peripherals.IAltair"/>.
		/// </summary>
		/// <param name="sender">The <see cref="Peripherals.IAltair"/> to create a notification for.</param>
		private void IsConnectedChanged(Peripherals.IAltair sender)
		{
			// Reconnecting clears the Lost notification; disconnecting raises one, at most once
			// while it stays open.
			if (sender.IsConnected)
			{
				RemoveNotification(sender, Peripherals.AltairNotificationType.Lost);
			}
			else
			{
				AddNotification(sender, Peripherals.AltairNotificationType.Lost);
			}
		}

		/// <summary>
		/// Creates a notification for the <see cref="Peripherals.IAltair"/>.
		/// </summary>
		/// <param name="sender">The <see cref="Peripherals.IAltair"/> to create a notification for.</param>
		private void AlarmStatusChanged(Peripherals.IAltair sender)
		{
			// All device-level notifications are cleared first, so only the notification for the
			// current status remains afterwards. A status of none, or any unmatched status, leaves
			// no device notification.
			RemoveNotification(sender, Peripherals.AltairNotificationType.BatteryLow);
			RemoveNotification(sender, Peripherals.AltairNotificationType.PumpFailure);
			RemoveNotification(sender, Peripherals.AltairNotificationType.LackOfMotionAlarm);

			// The cases compare the whole value, not single bits. A status with two bits set, such
			// as 16 | 128 = 144, matches no case and raises nothing.
			switch (sender.AlarmStatus)
			{
				case IcmStatus.AltairDeviceAlarm.BatteryLow: // Bit 4 device alarm
					AddNotification(sender, Peripherals.AltairNotificationType.BatteryLow);
					break;
				case IcmStatus.AltairDeviceAlarm.PumpFailure: // Bit 7 Pump Failure
					AddNotification(sender, Peripherals.AltairNotificationType.PumpFailure);
					break;
				case IcmStatus.AltairDeviceAlarm.Motion:
					AddNotification(sender, Peripherals.AltairNotificationType.LackOfMotionAlarm);
					break;
			}
		}

		/// <summary>
		/// Creates a notification for the <see cref="Peripherals.IAltair"/>.
		/// </summary>
		/// <param name="altair">The <see cref="Peripherals.IAltair"/> to create a notification for.</param>
		/// <param name="sensor">The <see cref="Peripherals.IAltairSensor"/> to create a notification for.</param>
		private void SensorAlarmStatusChanged(Peripherals.IAltair altair, Peripherals.IAltairSensor sensor)
		{
			// The existing notification for this gas is cleared first, so moving between levels
			// (for example low to high) replaces it. Without this, the add would be skipped
			// because one already exists for the gas.
			RemoveNotification(altair, sensor);

			switch (sensor.AlarmStatus)
			{
				case IcmStatus.AltairSensorAlarm.WarningAlarm1:
					AddNotification(altair, Peripherals.AltairNotificationType.SensorLowAlarm, sensor);
					break;
				case IcmStatus.AltairSensorAlarm.WarningAlarm2:
					AddNotification(altair, Peripherals.AltairNotificationType.SensorHighAlarm, sensor);
					break;
				case IcmStatus.AltairSensorAlarm.SensorSignalFailure:
					AddNotification(altair, Peripherals.AltairNotificationType.SensorSignalFailure, sensor);
					break;
			}
		}

		#endregion
	}
}
