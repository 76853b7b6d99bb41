using System.Collections.Generic;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
  /// <summary>
  /// Stellt einzelnen <see cref="IIcm"/> zur Verfügung
  /// Wird benutzt in der Masterliste
  /// </summary>
  public class TelemetryMonitoringSingleIcmDataProvider : TelemetryMonitoringIcmDataProvider, ITelemetryMonitoringSingleIcmDataProvider
  {
    /// <summary>
    /// Standardkonstruktor
    /// </summary>
    /// <param name="telemetryService">Telemetrieservice</param>
    /// <param name="icm">Verwalteter Icm</param>
    public TelemetryMonitoringSingleIcmDataProvider(ITelemetryService telemetryService, IIcm icm)
      : base(telemetryService)
    {
      // The provider stays bound to this single device for its whole life; Dispose only clears it.
      Icm = icm;
    }

    /// <summary>
    /// <see cref="IIcm"/>
    /// </summary>
    public IIcm Icm { get; private set; }

    /// <summary>
    /// <see cref="TelemetryMonitoringIcmDataProvider.Dispose()"/>
    /// </summary>
    public override void Dispose()
    {
      base.Dispose();

      // Cleared after base.Dispose so that base clean-up can still reach the device through
      // GetItems.
      Icm = null;
    }

    #region Protected Methods

    /// <summary>
    /// Erstellt die Datenquelle für den Daten-Provider
    /// </summary>
    /// <returns><see cref="IEnumerable{IIcm}"/></returns>
    protected override IEnumerable<IIcm> GetItems()
    {
      // Es wird nur ein einzelner Icm zurückgegeben
      yield return Icm;
    }

    #endregion // Protected Methods
  }
}
