/*
 * Gives telemetry access to the current incident id from a database-backed source, disposable with
 * it.
 */
using System;

namespace Elronex.AlphaService.Telemetry
{
	public interface ITelemetryDatabaseShim : IDisposable
	{
		Guid GetCurrentIncidentId();
	}
}
