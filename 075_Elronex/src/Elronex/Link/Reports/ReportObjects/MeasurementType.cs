/*
 * Selects a report measurement; None, value 0, is the enum's default.
 */
namespace Elronex.Link.Reports.ReportObjects
	{
	public enum MeasurementType
		{
		None,
		Average,
		Peak,
		Temperature
		}
	}
