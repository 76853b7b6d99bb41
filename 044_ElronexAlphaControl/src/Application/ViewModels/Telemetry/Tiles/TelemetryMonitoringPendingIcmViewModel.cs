/*
 * Tile for an ICM that is still pending: the base conductor receives the init values and the
 * provider, and a single detail sub view model is added and activated at once. Id and Name come
 * from the provider's ICM, and the tile listens to the service's IcmChanged event to keep Name
 * current.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Domain.Extensions.Telemetry.Devices;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
	public class TelemetryMonitoringPendingIcmViewModel : TelemetryMonitoringItemConductorViewModelBase<ITelemetryMonitoringSingleIcmDataProvider>
	{
		#region Ctor
		public TelemetryMonitoringPendingIcmViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringSingleIcmDataProvider dataProvider)
			: base(initValues, dataProvider)
		{
			Items.Add(new TelemetryMonitoringPendingIcmSubViewModel());
			ActivateItem(Items[0]);
		}

		#endregion

		#region Overrides
		public override Guid Id
		{
			get { return DataProvider.Icm.Id; }
		}

		/// <summary>
		/// Prefers the firefighter name; if it is blank and the ICM is an IAlphaScout, its serial
		/// number passed through ToHex and upper-cased is used instead; the result is trimmed, and
		/// null is returned when nothing usable remains.
		/// </summary>
		public override string Name
		{
			get
			{
				var name = DataProvider.Icm.FirefighterName;

				if (string.IsNullOrWhiteSpace(name))
				{
					var scout = DataProvider.Icm as IAlphaScout;

					if (scout != null)
					{
						name = scout.SerialNumber.ToHex().ToUpper();
					}
				}

				return string.IsNullOrWhiteSpace(name) ? null : name.Trim();
			}
		}

		protected override void AttachToService(ITelemetryService telemetryService)
		{
			base.AttachToService(telemetryService);

			telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
		}

		/// <summary>
		/// Unsubscribes before the base detaches, the reverse of the order in AttachToService.
		/// </summary>
		protected override void DetachFromService(ITelemetryService telemetryService)
		{
			telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;

			base.DetachFromService(telemetryService);
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "args", Justification = "<Ausstehend>")]
		protected override void TelemetryServiceOnIcmChanged(Elronex.AlphaService.Telemetry.Devices.IIcm sender, PropertyChangedEventArgs args)
		{
			// Only a FirefighterName change on this tile's own ICM can alter Name; the event is
			// passed on to the base in every case.
			if (sender == DataProvider.Icm && args.PropertyName == Elronex.AlphaControl.Foundation.Extensions.NameOf<Elronex.AlphaService.Telemetry.Devices.IIcm>.Property(p => p.FirefighterName))
			{
				NotifyOfPropertyChange(() => Name);
			}

			base.TelemetryServiceOnIcmChanged(sender, args);
		}

		#endregion
	}
}
