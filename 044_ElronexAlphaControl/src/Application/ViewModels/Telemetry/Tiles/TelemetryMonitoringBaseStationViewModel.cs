/*
 * Presents one base station as a tile made of sub-view models, keeps its displayed name current
 * and relays computer renames from peers. The constructor builds the items, opens a per-instance
 * telemetry service bus for base-station rename commands and a global bus on the personal network
 * queue for peer rename and ping messages, then activates the main sub-view. Telemetry events from
 * the attached service invalidate the tile when the station's ICM set changes and refresh Name
 * when the station's Name property changes. Bus handlers marshal their updates with
 * AsyncOnUIThread. Dispose releases both buses before the base cleanup.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library.Extensions;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
	public class TelemetryMonitoringBaseStationViewModel : TelemetryMonitoringItemConductorViewModelBase<ITelemetryMonitoringBaseStationDataProvider>
	{
		#region Constructor

		public TelemetryMonitoringBaseStationViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringBaseStationDataProvider dataProvider)
			: base(initValues, dataProvider)
		{
#region Add view model items

			Items.Add(new TelemetryMonitoringBaseStationMainSubViewModel(initValues, dataProvider));

			// The device sub-view is added only for IAlphaBase stations, so Items holds one or two
			// entries, and index 0 is always the main sub-view that is activated below.
			if (DataProvider.BaseStation is IAlphaBase)
			{
				Items.Add(new TelemetryMonitoringBaseStationDeviceSubViewModel(initValues, dataProvider));
			}
#endregion

#region Create service bus

			// A new Guid name gives each tile its own bus instance, and only rename commands are
			// subscribed on it.
			_serviceBus = TelemetryService.CreateServiceBus(Guid.NewGuid().ToString());

			_serviceBus.Subscribe<CommandBaseStationRename>(this.HandleCommandBaseStationRenameMessage);

#endregion

#region Create global service bus

			// The queue name comes from the personal network service resolved through the service
			// locator, so that service must be resolvable when this tile is built.
			_globalServiceBus = new ServiceBus.ServiceBus(Guid.NewGuid().ToString(), initValues.ServiceLocator.Resolve<IAlphaPersonalNetworkService>().ServiceBusMessageQueueName);

			_globalServiceBus
				.Subscribe<PeerRenameMachine>(this.HandlePeerRenameMachineMessage)
				.Subscribe<PeerPing>(this.HandlePeerPingMessage);
#endregion

			// Called with a null sender and null args to run the peripheral refresh once at
			// construction; the override here only forwards to base.
			this.TelemetryServiceOnPeripheralChanged(null, null);

			this.ActivateItem(this.Items[0]);
		}
#endregion

		public override Guid Id
		{
			get { return this.DataProvider.BaseStation.Id; }
		}

		public override string Name
		{
			get
			{
				// Name precedence is a locally received rename, then the default resource name for
				// an unnamed virtual station, then the station's own name, each trimmed. For
				// example, a virtual station named "  " with no local rename shows the default
				// manual name, while a blank non-virtual station yields null.
				if (!string.IsNullOrWhiteSpace(_localBaseStationName))
				{
					return _localBaseStationName.Trim();
				}

				if (string.IsNullOrWhiteSpace( this.DataProvider.BaseStation.Name) && this.DataProvider.BaseStation is IVirtualBaseStation)
				{
					return Resources.DefaultManualBaseStationName.Trim();
				}

				if (!string.IsNullOrWhiteSpace(this.DataProvider.BaseStation.Name))
				{
					return this.DataProvider.BaseStation.Name.Trim();
				}

				return null;
			}
		}

		public string OriginalComputerName
		{
			get { return this.Items.FirstOfTypeOrNull<TelemetryMonitoringBaseStationMainSubViewModel>().OriginalComputerName; }
		}

		public string ComputerName
		{
			get { return this.Items.FirstOfTypeOrNull<TelemetryMonitoringBaseStationMainSubViewModel>().ComputerName; }
		}

		protected override void Dispose(bool disposing, bool disposed)
		{
			_globalServiceBus.SafeDispose();
			_serviceBus.SafeDispose();

			base.Dispose(disposing, disposed);
		}

		#region Attach to service

		protected override void AttachToService(ITelemetryService telemetryService)
		{
			base.AttachToService(telemetryService);

			telemetryService.BaseStationChanged += this.TelemetryServiceOnBaseStationChanged;
			telemetryService.BaseStationIcmsChanged += this.TelemetryServiceOnBaseStationIcmsChanged;

		}
		#endregion

		#region Detach from service

		protected override void DetachFromService(ITelemetryService telemetryService)
		{
			telemetryService.BaseStationChanged -= this.TelemetryServiceOnBaseStationChanged;
			telemetryService.BaseStationIcmsChanged -= this.TelemetryServiceOnBaseStationIcmsChanged;

			base.DetachFromService(telemetryService);
		}
		#endregion

		protected override void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
		{
			base.TelemetryServiceOnPeripheralChanged(sender, args);
		}

		private void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args)
		{
			// The event fires for every station on the service, so the sender is compared by
			// reference with this tile's station before invalidating.
			if (sender == this.DataProvider.BaseStation)
			{
				this.Invalidate();
			}
		}

		private void TelemetryServiceOnBaseStationChanged(IBaseStation sender, PropertyChangedEventArgs args)
		{
			// Only a change to the Name property triggers a notification; other property changes
			// on the station are ignored.
			if (sender == this.DataProvider.BaseStation && args.PropertyName == NameOf<IBaseStation>.Property(x => x.Name))
			{
				this.NotifyOfPropertyChange(() => this.Name);
			}
		}

		private void HandlePeerRenameMachineMessage(IMessageArgs args, PeerRenameMachine message)
		{
			// Peers are matched on the original computer name, so matching still works after an
			// earlier rename has changed ComputerName.
			if (message.machine_name == this.OriginalComputerName)
			{
				ExecuteExtensions.AsyncOnUIThread(() =>
				{
					this.Items.FirstOfTypeOrNull<TelemetryMonitoringBaseStationMainSubViewModel>().ComputerName = message.new_name;
				});
			}
		}

		private void HandlePeerPingMessage(IMessageArgs args, PeerPing message)
		{
			if (message.machine_name == this.OriginalComputerName)
			{
				ExecuteExtensions.AsyncOnUIThread(() =>
				{
					var subViewModel = this.Items.FirstOfTypeOrNull<TelemetryMonitoringBaseStationMainSubViewModel>();

					if (subViewModel != null)
					{
						// A ping carries the peer's display name, which replaces the shown
						// ComputerName.
						subViewModel.ComputerName = message.display_name;
					}
				});
			}
		}

		private void HandleCommandBaseStationRenameMessage(IMessageArgs args, CommandBaseStationRename message)
		{
			if (message.Id == this.DataProvider.BaseStation.Id)
			{
				ExecuteExtensions.AsyncOnUIThread(() =>
				{
					// The local name is stored on the UI thread and then overrides the station's
					// own name in Name until another rename command arrives.
					this._localBaseStationName = message.name;
					this.NotifyOfPropertyChange(() => this.Name);
				});
			}
		}

#region Member variables
		private IServiceBus _serviceBus;
		private IServiceBus _globalServiceBus;

		private string _localBaseStationName;
#endregion
	}
}
