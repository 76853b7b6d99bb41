/*
 * Converts a two-byte option word to and from sixteen OptionState flags, one per bit. Deserialize
 * reads the two bytes at startIndex with the first byte as the high byte and sets each property
 * from its bit. ToByte rebuilds the word from the properties and returns it high byte first, so
 * the two methods round-trip. Bits 1, 2, 4, 5 and 6 have inverted polarity: a set bit means
 * InActive. Every other bit reads as Active when set.
 */
using System;
using Elronex.Stellar.Data;
using Elronex.Stellar.Primitives;
using Elronex.Utilities;

namespace Elronex.Link.Elronex.Stellar.Data
{
	public class GeneralOptions : IStellarSerializable
	{
		/// <summary>
		/// Raw word last read by Deserialize or rebuilt by ToByte. Bit n holds flag n. ToByte
		/// passes every index 0–15 to ChangeBit, so each bit is recomputed from the properties.
		/// </summary>
		private ushort bitOptions;
		private OptionState operatingBeep;
		private OptionState freshAirSetup;
		private OptionState sensorAutoConfig;
		private OptionState askAlternateLanguage;
		private OptionState autoCalEnable;
		private OptionState safeLed;
		private OptionState showLastCalDate;
		private OptionState militaryTime;
		private OptionState calibrateLockout;
		private OptionState simpleCalibration;
		private OptionState lelEnable;
		private OptionState bumpModeActive;
		private OptionState twaStelRetention;
		private OptionState alwaysOn;
		private OptionState flowCheck;
		private OptionState sleepMode;

		/// <summary>
		/// Reads data[startIndex] and data[startIndex + 1], so startIndex + 1 must lie inside the
		/// array or indexing throws.
		/// </summary>
		public static GeneralOptions Deserialize(byte[] data, int startIndex)
		{
			var stgo = new GeneralOptions();
			// The bytes are reversed before BitConverter, so on a little-endian host the first
			// byte becomes the high byte. Example: bytes 0x81, 0x02 give 0x8102, which has bits
			// 15, 8 and 1 set. That makes SleepMode and ShowLastCalDate Active and FreshAirSetup
			// InActive.
			stgo.bitOptions = BitConverter.ToUInt16(new byte[] {data[startIndex + 1], data[startIndex]}, 0);

			stgo.OperatingBeep = BitTools.TestBit(stgo.bitOptions, 0) ? OptionState.Active : OptionState.InActive;
			// Inverted bit: set means InActive, clear means Active. The same holds for bits 2, 4,
			// 5 and 6 below.
			stgo.FreshAirSetup = BitTools.TestBit(stgo.bitOptions, 1) ? OptionState.InActive : OptionState.Active;
			stgo.SensorAutoConfig = BitTools.TestBit(stgo.bitOptions, 2) ? OptionState.InActive : OptionState.Active;
			stgo.AskAlternateLanguage = BitTools.TestBit(stgo.bitOptions, 3) ? OptionState.Active : OptionState.InActive;
			stgo.AutoCalEnable = BitTools.TestBit(stgo.bitOptions, 4) ? OptionState.InActive : OptionState.Active;
			stgo.SimpleCalibration = BitTools.TestBit(stgo.bitOptions, 5) ? OptionState.InActive : OptionState.Active;
			stgo.LelEnable = BitTools.TestBit(stgo.bitOptions, 6) ? OptionState.InActive : OptionState.Active;
			stgo.SafeLed = BitTools.TestBit(stgo.bitOptions, 7) ? OptionState.Active : OptionState.InActive;
			stgo.ShowLastCalDate = BitTools.TestBit(stgo.bitOptions, 8) ? OptionState.Active : OptionState.InActive;
			stgo.MilitaryTime = BitTools.TestBit(stgo.bitOptions, 9) ? OptionState.Active : OptionState.InActive;
			stgo.CalibrateLockout = BitTools.TestBit(stgo.bitOptions, 10) ? OptionState.Active : OptionState.InActive;
			stgo.BumpModeActive = BitTools.TestBit(stgo.bitOptions, 11) ? OptionState.Active : OptionState.InActive;
			stgo.TwaStelRetention = BitTools.TestBit(stgo.bitOptions, 12) ? OptionState.Active : OptionState.InActive;
			stgo.AlwaysOn = BitTools.TestBit(stgo.bitOptions, 13) ? OptionState.Active : OptionState.InActive;
			stgo.FlowCheck = BitTools.TestBit(stgo.bitOptions, 14) ? OptionState.Active : OptionState.InActive;
			stgo.SleepMode = BitTools.TestBit(stgo.bitOptions, 15) ? OptionState.Active : OptionState.InActive;

			return stgo;
		}


		/// <summary>
		/// Writes the current property values into bitOptions and returns the word as two bytes in
		/// the order Deserialize expects.
		/// </summary>
		public byte[] ToByte()
		{
			bitOptions = BitTools.ChangeBit(bitOptions, 0, (OperatingBeep == OptionState.Active));
			// Mirrors the inverted read. Any state other than Active sets the bit, and Active
			// clears it.
			bitOptions = BitTools.ChangeBit(bitOptions, 1, (FreshAirSetup != OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 2, (SensorAutoConfig != OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 3, (AskAlternateLanguage == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 4, (AutoCalEnable != OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 5, (SimpleCalibration != OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 6, (LelEnable != OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 7, (SafeLed == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 8, (ShowLastCalDate == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 9, (MilitaryTime == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 10, (CalibrateLockout == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 11, (BumpModeActive == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 12, (TwaStelRetention == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 13, (AlwaysOn == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 14, (FlowCheck == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 15, (SleepMode == OptionState.Active));


			// On a little-endian host GetBytes puts the low byte first, hence the swap on return.
			var b = BitConverter.GetBytes(bitOptions);

			// High byte first. Example: SleepMode Active and every inverted flag Active, with the
			// rest InActive, gives 0x8000 and returns 0x80, 0x00.
			return new byte[] {b[1], b[0]};
		}

		#region Properties

		/// <summary>
		/// The properties are plain storage with no validation. They affect the wire bytes only
		/// when ToByte is called.
		/// </summary>
		public OptionState OperatingBeep
		{
			get { return operatingBeep; }
			set { operatingBeep = value; }
		}


		public OptionState FreshAirSetup
		{
			get { return freshAirSetup; }
			set { freshAirSetup = value; }
		}


		public OptionState SensorAutoConfig
		{
			get { return sensorAutoConfig; }
			set { sensorAutoConfig = value; }
		}


		public OptionState AskAlternateLanguage
		{
			get { return askAlternateLanguage; }
			set { askAlternateLanguage = value; }
		}


		public OptionState AutoCalEnable
		{
			get { return autoCalEnable; }
			set { autoCalEnable = value; }
		}


		public OptionState SafeLed
		{
			get { return safeLed; }
			set { safeLed = value; }
		}


		public OptionState ShowLastCalDate
		{
			get { return showLastCalDate; }
			set { showLastCalDate = value; }
		}


		public OptionState MilitaryTime
		{
			get { return militaryTime; }
			set { militaryTime = value; }
		}


		public OptionState CalibrateLockout
		{
			get { return calibrateLockout; }
			set { calibrateLockout = value; }
		}


		public OptionState SimpleCalibration
		{
			get { return simpleCalibration; }
			set { simpleCalibration = value; }
		}


		public OptionState LelEnable
		{
			get { return lelEnable; }
			set { lelEnable = value; }
		}


		public OptionState BumpModeActive
		{
			get { return bumpModeActive; }
			set { bumpModeActive = value; }
		}


		public OptionState TwaStelRetention
		{
			get { return twaStelRetention; }
			set { twaStelRetention = value; }
		}


		public OptionState AlwaysOn
		{
			get { return alwaysOn; }
			set { alwaysOn = value; }
		}


		public OptionState FlowCheck
		{
			get { return flowCheck; }
			set { flowCheck = value; }
		}

		public OptionState SleepMode
		{
			get { return sleepMode; }
			set { sleepMode = value; }
		}

		#endregion
	}
}
