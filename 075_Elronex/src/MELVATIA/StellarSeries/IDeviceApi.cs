/*
 * Lists the operations a device driver offers over an ISerialCommunicator: reading settings,
 * sensors and logs, reading and changing units, setting transfer speed, and reporting which
 * features the model supports.
 */
using System;
using System.Collections.Generic;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Datalog;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.Stellar.Data;
using Elronex.Stellar.MeasureUnit;

namespace MELVATIA.StellarSeries
	{
	public interface IDeviceApi
		{
		string TimeStampString(string inputString);
		/// <summary>
		/// progressCallback receives int progress values while the read runs.
		/// </summary>
		Instrument GetSettingsLegacy(ISerialCommunicator port, Action<int> progressCallback);

		/// <summary>
		/// maxRecords is a byte, so at most 255 records can be requested.
		/// </summary>
		IEnumerable<Block> GetLog(ISerialCommunicator serialPort, byte maxRecords, LogType logTypePrimitive, Action<int> progressCallback);
		void Cancel();
		SensorCollection GetSensorsArray(ISerialCommunicator communicator);
		/// <summary>
		/// Returns whether the call succeeded, the value that deserializer builds from the reply
		/// bytes and an int, and a CallReturn.
		/// </summary>
		Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator);

		SessionLog GetSessionLog(ISerialCommunicator serialPort, Action<int> progressCallback);
		PeriodicLog GetPeriodicLog(ISerialCommunicator serialPort, Action<int> progressCallback);
		bool SupportsLiveData();
		bool SupportsPeriodicLogging();

		bool SupportsCalibrationGasModification();
		bool SupportsCalibrationDueModification();

		/// <summary>
		/// Unit getters pair a success flag with the unit kind read; the setters return nothing.
		/// </summary>
		Tuple<bool, SensorInfoSensorUnitKind> GetCombustibleUnit(ISerialCommunicator communicator);
		Tuple<bool, SensorInfoSensorUnitKind> GetToxicUnit(ISerialCommunicator communicator);
		void SetToxicUnit(SensorInfoSensorUnitKind unitType, ISerialCommunicator communicator);
		void SetCombustibleUnit(SensorInfoSensorUnitKind unitType, ISerialCommunicator communicator);
		void SetTransferSpeed(ISerialCommunicator communicator);
		}
	}
