/*
 * Describes one searcher by serial number, firefighter name, search time in minutes and a
 * read-only name.
 */
using Elronex.Library;
using System;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
	public interface ILunarSearchStatus : IDisposable
	{
		long SerialNumber { get; set; }
		string FirefighterName { get; set; }
		int SearchTimeInMinutes { get; set; }

		string Name { get; }
	}
}
