namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
	using System.ComponentModel;
	using System.Linq;
	using Devices;
	using Devices.Handhelds;
	using Library.Extensions;
	using Library.Threading;
	using Messages.Internal;
	using ServiceBus;

	using Peripherals = Elronex.AlphaService.Telemetry.Devices.Peripherals;

	/// <inheritdoc />
	/// <summary>
	/// Implementation of <see cref="ObserverBase{IDevice}"/> for a <see cref="IIcm"/>. 
	/// </summary>
	public class ConnectedDeviceIcmObserverCommon : ConnectedDeviceIcmObserverBase<IIcm>
	{
		/// <inheritdoc />
		protected override void SubscribeServiceBus()
		{
			// The base subscriptions are kept, and status messages are added on top of them.
			base.SubscribeServiceBus();

			ServiceBus.Subscribe<TelemetryIcmStatusReceived>(HandleIcmStatusReceived);
		}

		#region event handler implementation
		
		private void HandleIcmStatusReceived(IMessageArgs arguments, TelemetryIcmStatusReceived message)
		{
			// Status messages can arrive for ICMs this observer does not watch; those are ignored.
			var observedFly = ObservedObjects.OfType<IIcm>().Where(icm => icm.Id.Equals(message.IcmId)).FirstOrDefault();

			if (observedFly != null)
			{
				// A status message re-runs the start-pressure capture. The capture only fills a
				// zero value, so a pressure already recorded stays unchanged.
				StartedAtChanged(observedFly);
			}
		}
		
		protected override void OnPropertyChanged(IIcm sender, PropertyChangedEventArgs e)
		{
			// Called before the switch on every property change, so it also covers properties that
			// none of the cases handle.
			EnsureProperty(sender, e.PropertyName);

			switch (e.PropertyName)
			{
				case nameof(IIcm.StartedAt):
					StartedAtChanged(sender);
					break;
				case nameof(IIcm.StartBreathingRecognizedAt):
					StartBreathingRecognizedAt(sender);
					break;
				case nameof(IIcm.IncidentStartedAt):
					IncidentStartedAtChanged(sender);
					break;
				case nameof(IIcm.OnWayHomeStartedAt):
					OnWayHomeStartedAtChanged(sender);
					break;
				case nameof(IIcm.LocationReachedAt):
					LocationReachedAtChanged(sender);
					break;
				case nameof(IIcm.FinishedAt):
					FinishedAtChanged(sender);
					break;
			}
		}

		/// <summary>
		/// CAPSULE AND SCOUT SOLUTION
		/// </summary>
		/// <param name="icm">The Alpha Fly, Capsule or Scout which start pressure changed</param>
		private void StartedAtChanged(IIcm icm)
		{
			// A Scout without an AlphaMitter is skipped, and so is any ICM without a cylinder.
			// Nothing in the pressure history is recorded for them.
			if ((icm is IAlphaScout) && !icm.Peripherals.Any<Peripherals.IAlphaMitter>())
				return;

			var cylinder = icm.Peripherals.FirstOfTypeOrNull<Peripherals.ICylinder>();
			if (cylinder == null)
				return;

			// When the start time is cleared, the start pressure is reset to 0, which marks it as
			// unset.
			if (!icm.StartedAt.HasValue)
			{
				cylinder.History.StartedPressure.Psi = 0;
			}
			else if (icm.StartedAt.HasValue)
			{
				// The pressure is captured only while the stored value is 0, so the first reading
				// after start is kept through later updates and status messages. A real reading of
				// exactly 0 psi would be captured again next time.
				if (cylinder.History.StartedPressure.Psi.Equals(0.0d))
					cylinder.History.StartedPressure.Psi = cylinder.CurrentPressure.Psi;
			}
		}

		/// <summary>
		/// CAPSULE AND SCOUT SOLUTION
		/// </summary>
		/// <param name="icm">The Alpha Fly, Capsule or Scout which start breathing recognized pressure changed</param>
		private void StartBreathingRecognizedAt(IIcm icm)
		{
			if ((icm is IAlphaScout) && !icm.Peripherals.Any<Peripherals.IAlphaMitter>())
				return;

			var cylinder = icm.Peripherals.FirstOfTypeOrNull<Peripherals.ICylinder>();
			if (cylinder == null)
				return;

			// Unlike the start pressure, this stage and the later ones overwrite the pressure on
			// every change to their timestamp. Clearing the timestamp sets the pressure back to 0.
			if (!icm.StartBreathingRecognizedAt.HasValue)
			{
				cylinder.History.StartBreathingRecognizedPressure.Psi = 0;
			}
			else
			{
				cylinder.History.StartBreathingRecognizedPressure.Psi = cylinder.CurrentPressure.Psi;
			}
		}
		
		/// <summary>
		/// Update the IncidentStartPressure of the cylinder.
		/// </summary>
		/// <param name="icm">The Alpha Fly, Capsule or Scout which incident start pressure changed</param>
		private void IncidentStartedAtChanged(IIcm icm)
		{
			if ((icm is IAlphaScout) && !icm.Peripherals.Any<Peripherals.IAlphaMitter>())
				return;

			var cylinder = icm.Peripherals.FirstOfTypeOrNull<Peripherals.ICylinder>();
			if (cylinder == null)
				return;

			if (!icm.IncidentStartedAt.HasValue)
			{
				cylinder.History.IncidentStartedPressure.Psi = 0;
			}
			else
			{
				cylinder.History.IncidentStartedPressure.Psi = cylinder.CurrentPressure.Psi;
			}
		}

		/// <summary>
		/// Update the OnWayHomeStartPressure of the cylinder.
		/// </summary>
		/// <param name="icm">The Alpha Fly, Capsule or Scout which on way home start pressure changed</param>
		private void OnWayHomeStartedAtChanged(IIcm icm)
		{
			if ((icm is IAlphaScout) && !icm.Peripherals.Any<Peripherals.IAlphaMitter>())
				return;

			var cylinder = icm.Peripherals.FirstOfTypeOrNull<Peripherals.ICylinder>();
			if (cylinder == null)
				return;

			if (!icm.OnWayHomeStartedAt.HasValue)
			{
				cylinder.History.OnWayHomeStartedPressure.Psi = 0;
			}
			else
			{
				cylinder.History.OnWayHomeStartedPressure.Psi = cylinder.CurrentPressure.Psi;
			}
		}

		/// <summary>
		/// Update the LocationReachedPressure of the cylinder.
		/// </summary>
		/// <param name="icm">The Alpha Fly, Capsule or Scout which location reached pressure changed</param>
		private void LocationReachedAtChanged(IIcm icm)
		{
			if ((icm is IAlphaScout) && !icm.Peripherals.Any<Peripherals.IAlphaMitter>())
				return;

			var cylinder = icm.Peripherals.FirstOfTypeOrNull<Peripherals.ICylinder>();
			if (cylinder == null)
				return;

			if (!icm.LocationReachedAt.HasValue)
			{
				cylinder.History.LocationReachedPressure.Psi = 0;
			}
			else
			{
				cylinder.History.LocationReachedPressure.Psi = cylinder.CurrentPressure.Psi;
			}
		}
		
		/// <summary>
		/// Update the FinishedPressure of the cylinder.
		/// </summary>
		/// <param name="icm">The Alpha Fly, Capsule or Scout which finished pressure changed</param>
		private void FinishedAtChanged(IIcm icm)
		{
			if ((icm is IAlphaScout) && !icm.Peripherals.Any<Peripherals.IAlphaMitter>())
				return;

			var cylinder = icm.Peripherals.FirstOfTypeOrNull<Peripherals.ICylinder>();
			if (cylinder == null)
				return;

			if (!icm.FinishedAt.HasValue)
			{
				cylinder.History.FinishedPressure.Psi = 0;
			}
			else
			{
				cylinder.History.FinishedPressure.Psi = cylinder.CurrentPressure.Psi;
			}
		}
		#endregion
	}
}
