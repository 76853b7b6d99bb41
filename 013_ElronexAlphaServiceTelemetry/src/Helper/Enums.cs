/*
 * Enums for clone depth and telemetry change origin.
 */
namespace Elronex.AlphaService.Telemetry.Helper
{
	public enum CloneType
	{
		Shallow,
		Deep,
		/// <summary>
		/// Complete and CompleteTeam alias Deep, so all three share one value.
		/// </summary>
		Complete = Deep,
		CompleteTeam = Deep,
		NoTeams,
		DeepNoNotifications,
		OnlyConfiguration
	}

	public enum TelemetryDataSource
	{
		Unknown,
		ByProperty,
		ByDeserialization,
		Gui
	}
}
