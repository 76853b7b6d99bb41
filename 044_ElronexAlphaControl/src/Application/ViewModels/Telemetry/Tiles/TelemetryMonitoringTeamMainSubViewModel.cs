/*
 * Detail tile model for one team. Most display properties read straight through to the data
 * provider's team, but the sector name is cached and recomputed whenever the telemetry service
 * reports a team, sector or sector-membership change. In countdown display mode it shows the
 * team's first owner timer, and that timer's Finished event swaps in a gravestone model and
 * unsubscribes. Service events are added in AttachToService and removed in DetachFromService, and
 * Dispose detaches from the timer before base disposal.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;

[Export(typeof (ITelemetryMonitoringTeamMainSubViewModel))]
[View(ViewType = typeof (TileDetailsMainView))]
public class TelemetryMonitoringTeamMainSubViewModel :
	TelemetryMonitoringMainSubViewModel<ITelemetryMonitoringTeamDataProvider>,
	ITelemetryMonitoringTeamMainSubViewModel
{
	/// <summary>
	/// Cached sector name, so Sector is only raised when the resolved name really differs.
	/// </summary>
	private string _sector;

	[ImportingConstructor]
	public TelemetryMonitoringTeamMainSubViewModel(
		ITelemetryMonitoringItemInitValues initValues,
		ITelemetryMonitoringTeamDataProvider dataProvider)
		: base(initValues, dataProvider)
	{
		// Fills the sector before first display; a team with no sector leaves null, and no
		// notification is raised.
		UpdateSectorName();

		UpdateRadioLinkStates();
		UpdatePeripherals();
	}

	public override Guid Id
	{
		get { return _dataProvider.Team.Id; }
	}

	public override string Name
	{
		get { return _dataProvider.Team.Name; }
	}

	public override bool IsRepeater
	{
		get { return false; }
	}

	public override bool IsBeeper
	{
		get { return false; }
	}

	public override string Mission
	{
		get
		{
			// Null, empty or whitespace Mission falls back to Order; for example, a Mission of "
			// " with Order "Search" shows "Search".
			if (!string.IsNullOrWhiteSpace(_dataProvider.Team.Mission))
			{
				return _dataProvider.Team.Mission;
			}
			return Order;
		}
	}

	public override string Order
	{
		get { return _dataProvider.Team.Order; }
	}

	public override string Location
	{
		get { return _dataProvider.Team.Location; }
	}

	public override string Sector
	{
		get { return _sector; }
	}

	public override string Description
	{
		get { return _dataProvider.Team.Description; }
	}

	public override void Dispose(bool disposing, bool disposed)
	{
		if (!disposed)
		{
			// Skipped once already disposed, so the timer is not detached twice.
			DetachFromParTimer();
		}

		base.Dispose(disposing, disposed);
	}

	public void AttachToParTimer()
	{
		if (TelemetryService.TimerHandler == null)
		{
			return;
		}

		// Only the first timer owned by the team is used; with none, no timer model is created.
		IOwnerTelemetryTimer parTimer = TelemetryService.TimerHandler.ByOwner(_dataProvider.Team).FirstOrDefault();
		if (parTimer == null)
		{
			return;
		}
		
		// An existing TelemetryTimerViewModel is left in place, and no new Finished handler is
		// added.
		if (TimerViewModel is TelemetryTimerViewModel)
		{
			return;
		}
		TimerViewModel = new TelemetryTimerParTimerViewModel(TelemetryService, parTimer);
		parTimer.Finished += TimerOnFinished;
	}

	private void TimerOnFinished(object sender, EventArgs eventArgs)
	{
		// The gravestone marks a finished timer, and UpdateTimer will not replace it. The timer is
		// looked up again rather than taken from sender, so the null sender passed by
		// DetachFromParTimer also works.
		TimerViewModel = new TelemetryTimerParTimerGravestoneViewModel();
		if (_dataProvider != null && _dataProvider.Team != null && TelemetryService.TimerHandler != null)
		{
			IOwnerTelemetryTimer parTimer =
				TelemetryService.TimerHandler.ByOwner(_dataProvider.Team).FirstOrDefault();

			if (parTimer != null)
			{
				parTimer.Finished -= TimerOnFinished;
			}
		}
	}

	public void DetachFromParTimer()
	{
		// Detaching reuses the finish path, so the tile is left showing the gravestone.
		TimerOnFinished(null, null);
	}

	protected override void UpdateTimer()
	{
		TelemetryTimerViewModel timerViewModel = TimerViewModel as TelemetryTimerViewModel;

		// For any display type other than countdown, a TelemetryTimerViewModel is detached before
		// the base class picks the timer.
		if (_displayTimerType != DisplayTimerType.TimerCountDown)
		{
			if (timerViewModel != null)
			{
				DetachFromParTimer();
			}
			base.UpdateTimer();
			return;
		}

		// Attaches only when no TelemetryTimerViewModel is shown and the timer has not finished.
		// Clearing first means that if no timer is found, none is shown.
		if (timerViewModel == null &&
			!(TimerViewModel is TelemetryTimerParTimerGravestoneViewModel))
		{
			TimerViewModel = null;
			AttachToParTimer();
		}
	}

	protected override void AttachToService(ITelemetryService telemetryService)
	{
		base.AttachToService(telemetryService);

		// Each subscription here must match a removal in DetachFromService.
		telemetryService.TeamChanged += TelemetryServiceOnTeamChanged;
		telemetryService.SectorsChanged += TelemetryServiceOnSectorsChanged;
		telemetryService.SectorChanged += TelemetryServiceOnSectorChanged;
		telemetryService.SectorTeamsChanged += TelemetryServiceOnSectorTeamsChanged;
	}

	protected override void DetachFromService(ITelemetryService telemetryService)
	{
		base.DetachFromService(telemetryService);

		telemetryService.TeamChanged -= TelemetryServiceOnTeamChanged;
		telemetryService.SectorsChanged -= TelemetryServiceOnSectorsChanged;
		telemetryService.SectorChanged -= TelemetryServiceOnSectorChanged;
		telemetryService.SectorTeamsChanged -= TelemetryServiceOnSectorTeamsChanged;
	}

	private void TelemetryServiceOnTeamChanged(ITeam sender, PropertyChangedEventArgs args)
	{
		// Reference comparison, so only this team's changes are handled.
		if (sender == _dataProvider.Team)
		{
			switch (args.PropertyName)
			{
				case nameof(_dataProvider.Team.Name):
					NotifyOfPropertyChange(() => Name);
					break;
				case nameof(_dataProvider.Team.Mission):
					NotifyOfPropertyChange(() => Mission);
					break;
				// Mission is also raised because it falls back to Order.
				case nameof(_dataProvider.Team.Order):
					NotifyOfPropertyChange(() => Order);
					NotifyOfPropertyChange(() => Mission);
					break;
				case nameof(_dataProvider.Team.Location):
					NotifyOfPropertyChange(() => Location);
					break;
				case nameof(_dataProvider.Team.Description):
					NotifyOfPropertyChange(() => Description);
					break;
			}
		}
	}

	/// <summary>
	/// Every sector event recomputes the name from scratch instead of reading the event arguments.
	/// </summary>
	private void TelemetryServiceOnSectorTeamsChanged(ISector sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
	{
		UpdateSectorName();
	}

	private void TelemetryServiceOnSectorsChanged(ITelemetry sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
	{
		UpdateSectorName();
	}

	private void TelemetryServiceOnSectorChanged(ISector sender, PropertyChangedEventArgs args)
	{
		UpdateSectorName();
	}

	private void UpdateSectorName()
	{
		var sectorName = _telemetryService.GetSectorOfTeam(_dataProvider.Team);
		// A team with no sector gives a null name.
		string newSectorName = sectorName?.Name;
		if (_sector != newSectorName)
		{
			_sector = newSectorName;
			NotifyOfPropertyChange(()=>Sector);
		}
	}
}
