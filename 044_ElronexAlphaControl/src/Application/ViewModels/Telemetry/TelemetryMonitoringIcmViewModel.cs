using System;
using System.ComponentModel.Composition;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Base;
using Elronex.AlphaControl.Domain.Extensions;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
  /// <summary>
  /// ViewModel für die Ansicht eine inkooperierten Icm's in der Detailanzeige.
  /// Die Detailanzeige besteht aus drei Teilbereichen.
  /// 1.) <see cref="TelemetryMonitoringIcmMainSubViewModel"/>
  /// 2.) <see cref="TelemetryMonitoringIcmDeviceSubViewModel"/>
  /// 3.) <see cref="TelemetryMonitoringIcmStatusSubViewModel"/>
  /// </summary>
  /// <seealso cref="TelemetryMonitoringItemConductorViewModelBase{ITelemetryMonitoringSingleIcmDataProvider}" />
  public class TelemetryMonitoringIcmViewModel : TelemetryMonitoringItemConductorViewModelBase<ITelemetryMonitoringSingleIcmDataProvider>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TelemetryMonitoringIcmViewModel"/> class.
    /// </summary>
    /// <param name="initValues">The initialize values.</param>
    /// <param name="dataProvider">The data provider.</param>
    public TelemetryMonitoringIcmViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringSingleIcmDataProvider dataProvider)
      : base(initValues, dataProvider)
    {
      // Initialisiert die Sub-ViewModels
      Items.Add(new TelemetryMonitoringIcmMainSubViewModel(initValues, dataProvider));
      // Order matters: the Altair panel is later inserted at index 1, right after the main panel,
      // and Items[0] is shown first.
      Items.Add(new TelemetryMonitoringIcmStatusSubViewModel(initValues, dataProvider));

      // The device panel is added only for AlphaScout devices.
      if (dataProvider.Icm is IAlphaScout)
      {
        Items.Add(new TelemetryMonitoringIcmDeviceSubViewModel(initValues, dataProvider));
      }

      // A null sender runs only the Altair part of the handler, so an Altair panel is present from
      // the start when the device already has one.
      TelemetryServiceOnPeripheralChanged(null, null);
      ActivateItem(Items[0]); // Zeige automatisch das erste Item

      // Zusatzinformation, ob die Detailanzeige für Replay benutzt wird.
      IsInReplayMode = TelemetryService is ITelemetryReplay;
    }

    #region Properties

    /// <summary>
    /// und der eindeutige irreführende Eigenschaftsname von a IViewModelBaseStates
    /// werden von der Übersicht / Telemetrie-Detailansicht verwendet.
    /// </summary>
    public override Guid Id
    {
      get
      {
        return DataProvider.Icm.Id;
      }
    }

    /// <summary>
    /// Gets the name. Firefighter oder Atemschutzgeräteträger
    /// </summary>
    public override string Name
    {
      get
      {
        return DataProvider.Icm.GetNameForDisplay();
      }
    }

    /// <summary>
    /// Gets the seat. Sitzplatz des Feuerwehrheinsatzfahrzeuges
    /// </summary>
    public string Seat
    {
      get
      {
        return DataProvider.Icm.GetSeatForSort();
      }
    }

    /// <summary>
    /// Gets a value indicating whether diese Ansicht für eine Telemetrie...Anwendung ausgelegt ist.
    /// </summary>
    public bool IsInReplayMode
    {
      get;
      protected set;
    }
    #endregion // Properties

    #region Methods

    /// <summary>
    /// Wer das ViewModel als Observer an den Event binden
    /// </summary>
    /// <param name="telemetryService">Telemetrie Service</param>
    protected override void AttachToService(ITelemetryService telemetryService)
    {
      base.AttachToService(telemetryService);

      telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
    }

    /// <summary>
    /// Das ViewModel von Event lösen
    /// </summary>
    /// <param name="telemetryService">Telemetrie Service</param>
    protected override void DetachFromService(ITelemetryService telemetryService)
    {
      telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;

      base.DetachFromService(telemetryService);
    }

    /// <summary>
    /// Handles the <see cref="ITelemetryService.IcmChanged" /> event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
    protected override void TelemetryServiceOnIcmChanged(IIcm sender, PropertyChangedEventArgs args)
    {
      if ((sender == DataProvider.Icm) && (args.PropertyName == "FirefighterName"))
      {
        NotifyOfPropertyChange(() => Name);
      }

      base.TelemetryServiceOnIcmChanged(sender, args);
    }

    /// <summary>
    /// Internes Event wurde ausgelöst
    /// </summary>
    /// <param name="sender"><see cref="IPeripheral"/></param>
    /// <param name="args"><see cref="PropertyChangedEventArgs"/></param>
    protected override void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
    {
      // A null sender skips both the ownership filter and the base handler.
      if (sender != null && !DataProvider.Items.Any(item => item.Peripherals.Contains(sender)))
      {
        return;
      }

      if (sender != null)
      {
        base.TelemetryServiceOnPeripheralChanged(sender, args);
      }

      // lokales Altair SubViewModel aktualisieren
      if (DataProvider.Items.Any(item => item.Peripherals.Any(peripheral => peripheral is IAltair)))
      {
        // At most one Altair panel is kept: a new one is created when the first Altair appears,
        // and afterwards it is only refreshed.
        var current = Items.OfType<TelemetryMonitoringIcmAltairSubViewModel>().FirstOrDefault();
        if (current == null)
        {
          Items.Insert(1, new TelemetryMonitoringIcmAltairSubViewModel(InitValues, DataProvider));
        }
        else
        {
          current.Invalidate();
        }
      }
      else
      {
        // das lokale Altair SubViewModel existiert ab sofort nicht mehr
        TelemetryMonitoringIcmAltairSubViewModel current = Items.OfType<TelemetryMonitoringIcmAltairSubViewModel>().FirstOrDefault();
        if (current != null)
        {
          // When the active panel is removed, the first panel becomes active first, so the view
          // never shows a panel that is no longer in Items.
          if (ActiveItem == current)
          {
            ActiveItem = Items.FirstOrDefault();
          }
          Items.Remove(current);
        }
      }
    }
    #endregion // Methods
  }
}
