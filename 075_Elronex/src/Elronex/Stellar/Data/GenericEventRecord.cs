/*
 * Decodes a three-byte event record into a code byte, a data byte, localized code and data text,
 * and, for sensor-related events, a sensor location. The constructor checks the length and copies
 * bytes 0 and 1. It then calls SetEventStrings once, which picks resource strings by code and
 * data. The raw array is kept and rendered whole by EventString. TimeStamp is not read from the
 * record and stays at its default until a caller sets it.
 */
using System;
using Elronex.Internationalization;
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Data
{
	public class GenericEventRecord : IRecordable
	{
		#region Constants

        private const byte WrongSensorPositionCode = 0x0D;
        private const byte PumpCode = 0x10;
        private const byte BatteryCode = 0x20;
        private const byte ResetCode = 0x30;
        private const byte SensorChangeCode = 0x40;
        private const byte CalibrationZeroCode = 0x50;
        private const byte CalibrationSpanCode = 0x51;
        private const byte CalibrationFailCode = 0x52;
        private const byte BumpTestCodeA4A4xAltCode = 0x0A;
        private const byte BumpTestCode = 0x53;
        private const byte ManDownCode = 0x60;
        private const byte SensorUnderrangeCode = 0x70;
        private const byte SensorOverrangeCode = 0x71;
        private const byte SensorLifeWarning = 0x72;
        private const byte ErrorCode = 0x81;
        private const byte PulseTestPass = 0x90;
        private const byte PulseTestFail = 0x91;
        private const byte FlowTestPass = 0x92;
        private const byte FlowTestFail = 0x93;
        private const byte AutoShutOffCode = 0x94;

		#endregion

        private readonly byte[] rawrecord;
        private byte eventCode;
        private string codeString;
        private string dataString;
        private byte eventData;
        private DateTime time;
        /// <summary>
        /// -1 means no location. Only the cases that assign loc = EventData change it, to a value
        /// from 0 to 255.
        /// </summary>
        private int loc = -1;

		/// <summary>
		/// This should only be used for baseline events. Cal and Bump should not use this, because they need a sensor index. if you use this
		/// function to interpret a location event for a sensor, you will be in trouble because you won't get an accurate index </summary>
		/// <param name="record">Byte array representing the Stellar Event.</param>
		public GenericEventRecord(byte[] record)
		{
			if (record == null)
				throw new ArgumentNullException(ResourceStrings.GetString("resArgNullException"));
			// Exactly three bytes are required. The third byte is not decoded here and appears
			// only through EventString.
			if (record.Length != 3)
				throw new ArgumentException(ResourceStrings.GetString("resArgException"));
			// Stored as given, so later changes to the caller's array show up in EventString.
			rawrecord = record;
			EventCode = record[0];
			EventData = record[1];
			// Runs only here. Changing EventCode or EventData later through their setters leaves
			// CodeString and DataString as they were.
			SetEventStrings();
		}

		#region Properties

		public byte EventCode
		{
			get { return eventCode; }
			set { eventCode = value; }
		}


		public string CodeString
		{
			get { return codeString; }
			set { codeString = value; }
		}


		public string DataString
		{
			get { return dataString; }
			set { dataString = value; }
		}

		public int Location
		{
			get { return loc; }
		}


		public byte EventData
		{
			get { return eventData; }
			set { eventData = value; }
		}

		/// <summary>
		/// Get a string representation of the event represents.</summary>
		public string EventString
		{
			get { return Elronex.Utilities.HexEncoding.ToString(rawrecord); }
		}

		#endregion

		/// <summary>
		/// Sets CodeString for each known code. DataString is set only for the data values listed
		/// and otherwise stays null. Example: code 0x20 with data 0x03 gives the battery text and a
		/// null DataString.
		/// </summary>
		private void SetEventStrings()
		{
			switch (EventCode)
			{
				// 0x10 Pump event
				case PumpCode:
					CodeString = ResourceStrings.GetString("resPump");
					// Pump data 0x00–0x03 are named. Any other value leaves DataString null.
					switch (EventData)
					{
						case 0x00:
							DataString = ResourceStrings.GetString("resOK");
							break;
						case 0x01:
							DataString = ResourceStrings.GetString("resFault");
							break;
						case 0x02:
							DataString = ResourceStrings.GetString("resAddition");
							break;
						case 0x03:
							DataString = ResourceStrings.GetString("resRemoval");
							break;
					}
					break;

				case BatteryCode:
					CodeString = ResourceStrings.GetString("resBattery");
					switch (EventData)
					{
						case 0x01:
							DataString = ResourceStrings.GetString("resWarning");
							break;
						case 0x02:
							DataString = ResourceStrings.GetString("resAlarm");
							break;
					}
					break;

				// Reset
				case ResetCode:
					CodeString = ResourceStrings.GetString("resReset");
					switch (EventData)
					{
						case 0x01:
							DataString = ResourceStrings.GetString("resAlarm");
							break;
						case 0x02:
							DataString = ResourceStrings.GetString("resTWA");
							break;
						case 0x03:
							DataString = ResourceStrings.GetString("resSTEL");
							break;
						case 0x04:
							DataString = ResourceStrings.GetString("resPeak");
							break;
						case 0x05:
							DataString = ResourceStrings.GetString("resManDown");
							break;
					}
					break;

				// Sensor Change
				case SensorChangeCode:
					CodeString = ResourceStrings.GetString("resSensorChange");
					DataString = ResourceStrings.GetString("resSensor");
					// For this and the other sensor-related codes, the data byte is the sensor
					// location, not a status.
					loc = EventData;
					break;

				// Cal zero
				case CalibrationZeroCode:
					CodeString = ResourceStrings.GetString("resCalZero");
					switch (EventData)
					{
						case 0x01:
							DataString = ResourceStrings.GetString("resFASOK");
							break;
						case 0x02:
							DataString = ResourceStrings.GetString("resFASCancel");
							break;
						case 0x03:
							DataString = ResourceStrings.GetString("resUpdate");
							break;
						case 0x04:
							DataString = ResourceStrings.GetString("resFail");
							break;
					}
					break;

				// Cal span
				case CalibrationSpanCode:
					CodeString = ResourceStrings.GetString("resCalSpan");
					DataString = ResourceStrings.GetString("resCalibration");
					loc = EventData;
					break;

				// Cal fail
				case CalibrationFailCode:
					CodeString = ResourceStrings.GetString("resCalSpanFail");
					DataString = ResourceStrings.GetString("resCalibration");
					loc = EventData;
					break;

				// Bump test
				case BumpTestCodeA4A4xAltCode:
				case BumpTestCode:
					CodeString = ResourceStrings.GetString("resBumpTest");
					if (EventData == 0)
						DataString = ResourceStrings.GetString("resFail");
					if (EventData == 1)
						DataString = ResourceStrings.GetString("resPass");
					break;

				// Man Down
				case ManDownCode:
					CodeString = ResourceStrings.GetString("resManDown");
					if (EventData == 0)
						DataString = ResourceStrings.GetString("resShutdown");
					if (EventData == 1)
						DataString = ResourceStrings.GetString("resAlarm");
					break;

				// Sensor Underange
				case SensorUnderrangeCode:
					CodeString = ResourceStrings.GetString("resSensorUnderrange");
					DataString = ResourceStrings.GetString("resSensor");
					loc = EventData;
					break;

				// Sensor Overrange
				case SensorOverrangeCode:
					CodeString = ResourceStrings.GetString("resSensorOverrange");
					DataString = ResourceStrings.GetString("resSensor");
					loc = EventData;
					break;

				// Sensor over 95% life used
				case SensorLifeWarning:
					CodeString = ResourceStrings.GetString("resSensorLifeWarning");
					DataString = ResourceStrings.GetString("resSensor");
					loc = EventData;
					break;

				// Error code
				case ErrorCode:
					CodeString = ResourceStrings.GetString("resError");
					// If data = 0x0d then "Wrong Sensor Pos."
					DataString = EventData == 0x0D ? ResourceStrings.GetString("resWrongSensorPosition") : EventData.ToString("X2");
					break;

				// Pulse & Flow Tests
				// Pulse test pass
				case PulseTestPass:
					CodeString = ResourceStrings.GetString("resPulseTest");
					DataString = ResourceStrings.GetString("resPass");
					loc = EventData;
					break;
				
				// Pulse test fail
				case PulseTestFail:
					CodeString = ResourceStrings.GetString("resPulseTest");
					DataString = ResourceStrings.GetString("resFail");
					loc = EventData;
					break;
				
				// Flow test pass
				case FlowTestPass:
					CodeString = ResourceStrings.GetString("resFlowTest");
					DataString = ResourceStrings.GetString("resPass");
					loc = EventData;
					break;

				// Flow test fail
				case FlowTestFail:
					CodeString = ResourceStrings.GetString("resFlowTest");
					DataString = ResourceStrings.GetString("resFail");
					loc = EventData;
					break;

				case AutoShutOffCode:
					CodeString = ResourceStrings.GetString("resAutoShutOff");
					switch (EventData)
					{
						case 0:
							DataString = ResourceStrings.GetString("resAutoShutOffWarning");
							break;
						case 1:
							DataString = ResourceStrings.GetString("resAutoShutOffAlarm");
							break;
					}
					break;

				// An unknown code yields an empty CodeString, a null DataString and Location -1.
				default:
					CodeString = "";
					break;
			}

		}

		

		#region IRecordable Interface

		/// <summary>
		/// Not derived from the record bytes.
		/// </summary>
		public DateTime TimeStamp
		{
			get { return time; }
			set { time = value; }
		}

		#endregion
	}
}
