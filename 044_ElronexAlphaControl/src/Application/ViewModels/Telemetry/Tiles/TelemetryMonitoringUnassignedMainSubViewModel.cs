/*
 * Detail tile model for the group of devices not assigned to any team. It has a fixed identity (an
 * empty Guid and a localized name), no incident state, and is never a repeater or beeper. The
 * constructor only refreshes radio-link states and peripherals through the base class.
 */
using System;
using System.ComponentModel.Composition;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry.Devices;
using Resources = Elronex.AlphaControl.Properties.Resources;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;

[Export(typeof (ITelemetryMonitoringUnassignedMainSubViewModel))]
[View(ViewType = typeof(TileDetailsMainView))]
public class TelemetryMonitoringUnassignedMainSubViewModel :
	TelemetryMonitoringMainSubViewModel<ITelemetryMonitoringUnassignedDataProvider>,
	ITelemetryMonitoringUnassignedMainSubViewModel
{
	public TelemetryMonitoringUnassignedMainSubViewModel(
		ITelemetryMonitoringItemInitValues initValues,
		ITelemetryMonitoringUnassignedDataProvider dataProvider)
		:base(initValues, dataProvider)
	{
		UpdateRadioLinkStates();
		UpdatePeripherals();
	}

	public override Guid Id
	{
		// There is no team record to take an id from, so the id is always the empty Guid.
		get { return Guid.Empty; }
	}

	public override string Name
	{
		get { return Resources.TelemetryTeamNameUnassigned; }
	}

	public override IcmIncidentState IncidentState
	{
		get
		{
			return IcmIncidentState.None;
		}
	}

	public override bool IsRepeater
	{
		get { return false; }
	}

	public override bool IsBeeper
	{
		get { return false; }
	}
}
