/*
 * Gas name constants whose values equal their field names. Because they are const, their values
 * are compiled into every caller that uses them.
 */
namespace Elronex.Stellar
	{
	public static class SensorNames
		{
		public const string CO = "CO";
		public const string O2 = "O2";
		public const string H2S = "H2S";
		public const string CLO2 = "CLO2";
		public const string NH3 = "NH3";
		public const string HCN = "HCN";
		public const string O3 = "O3";
		public const string PH3 = "PH3";
		public const string SO2 = "SO2";
		public const string NO2 = "NO2";
		public const string CL2 = "CL2";
		public const string COMB = "COMB";
		public const string VOC = "VOC";
		}
	}
