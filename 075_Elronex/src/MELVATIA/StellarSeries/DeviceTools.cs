/*
 * Reads and writes detector label text as encoded bytes over a device API. Reads fetch raw bytes
 * with a parameterless call and guess the encoding from those bytes. Writes take a string and
 * guess the encoding from the text when CanChangeLanguage allows it. Either way, the resulting
 * DeviceLabelEncoded is kept and does all the serializing for ToByte, DeserializeIt and
 * FromLabelBytes.
 */
using System;
using Elronex.Detector;
using Elronex.Stellar;
using Elronex.Stellar.Data;

namespace MELVATIA.StellarSeries
{
	public class DeviceTools : IStellarSerializable
	{
		/// <summary>
		/// This is the only value CanChangeLanguage returns, so its detector argument never changes
		/// the outcome and encoding guessing always runs.
		/// </summary>
		const bool AllowNationalCharsWithoutLanguage = true;

		/// <summary>
		/// Paired by position with LabelTypes: index i checks the detector feature that the call at
		/// index i reads.
		/// </summary>
		private static readonly Predicate<GasDetector>[] LabelCriteria = 
			{
				DeviceRuleHelper.HasNameFeature, 
				DeviceRuleHelper.HasDepartmentNameFeature,
				DeviceRuleHelper.HasCompanyNameFeature 
			};

		private static readonly StellarInteraction.CallType[] LabelTypes = 
			{
				StellarInteraction.CallType.GetUserName,
				StellarInteraction.CallType.GetDepartmentName,
				StellarInteraction.CallType.GetCompanyName
			};

		private byte[] LabelBytes
		{
			get;
			set;
		}

		private string LabelString
		{
			get;
			set;
		}

		private DeviceLabelEncoded LabelEncoded
		{
			get;
			set;
		}

		/// <summary>
		/// Needs both LabelBytes and LabelEncoded set, which only the byte-array factory provides.
		/// </summary>
		public string FromLabelBytes()
		{
			return LabelEncoded.DeserializeIt(LabelBytes).Label;
		}


		private static bool CanChangeLanguage(GasDetector detector)
		{
			bool value = AllowNationalCharsWithoutLanguage;

			return value;
		}

		public static DeviceTools UnInitialzedTools()
		{
			return new DeviceTools();
		}

		/// <summary>
		/// Returns null when the detector lacks the feature or the call reports failure in Item1.
		/// With a null detector the feature check is skipped and the call is always made.
		/// </summary>
		static byte[] GetLabelData(
			GasDetector detector,
			Elronex.IrDA.ISerialCommunicator communicator,
			IDeviceApi api,
			Predicate<GasDetector> criteria,
			StellarInteraction.CallType whichType
			)
		{
			if(detector != null)
			{
				if(!criteria(detector))
					return null;
			}

			var tuple = api.CallEx(
				whichType,
				new ParameterlessCall(),
				DeviceLabelEncoded.DataBytes,
				communicator);

			if(!tuple.Item1)
				return null;

			return tuple.Item2;
		}

		/// <summary>
		/// index selects the same slot in LabelCriteria and LabelTypes, so it must be 0 to 2 or
		/// array indexing throws. A null result from the call is still passed on to the byte
		/// factory.
		/// </summary>
		public static DeviceTools GetLabelData(
			GasDetector detector, 
			Elronex.IrDA.ISerialCommunicator communicator,
			IDeviceApi api,
			int index
			)
		{
			if(CanChangeLanguage(detector))
			{
				var label = GetLabelData(
					detector,
					communicator,
					api,
					LabelCriteria[index],
					LabelTypes[index]);

				return GetLabelData(label);
			}
			else
				return UnInitialzedTools();
		}

		public static DeviceTools GetLabelData(byte[] labelBytes)
		{
			var labelEncoded = new DeviceLabelEncoded();

			labelEncoded.GuessEncodingFromBytes(labelBytes);

			return new DeviceTools(labelBytes, labelEncoded);
		}

		public static DeviceTools SetLabelData(GasDetector detector, string label)
		{
			var labelEncoded = new DeviceLabelEncoded();

			if(CanChangeLanguage(detector))
				labelEncoded.GuessEncodingFromStrings(label);
				
			return new DeviceTools(label, labelEncoded); 
		}


		private DeviceTools(byte[] labelBytes, DeviceLabelEncoded labelEncoded)
		{
			LabelBytes = labelBytes;
			LabelString = null;
			LabelEncoded = labelEncoded;
		}

		private DeviceTools(string labelString, DeviceLabelEncoded labelEncoded)
		{
			LabelBytes = null;
			LabelString = labelString;
			LabelEncoded = labelEncoded;

			// Copies the text into the encoder so that ToByte serializes this label.
			LabelEncoded.Label = labelString;
		}

		/// <summary>
		/// Every property is null here, so callers must not use the members that go through
		/// LabelEncoded.
		/// </summary>
		private DeviceTools()
		{
			LabelBytes = null;
			LabelString = null;
			LabelEncoded = null;
		}

		public DeviceLabelEncoded DeserializeIt(byte[] data, int startIndex)
		{
			return LabelEncoded.DeserializeIt(data, startIndex);
		}

		public byte[] ToByte()
		{
			return LabelEncoded.ToByte();
		}

	}
}
