using System;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	/// <summary>
	/// Decoded record header shared by all typed entries: entry number, timestamp and type.
	/// </summary>
	internal class SlsLogEntry : SlsLogData
	{
		/// <summary>
		/// Values follow the device's type byte order starting at 0; reordering breaks decoding.
		/// </summary>
		public enum SlsLogEntryType
		{
			InitialEntryOfIncident, // Contains session ID (SessionID)           [only single line scout]
			FatalError, // Contain session ID and error number   (Err)
			Warning, // Contain session ID and error number   (Err)
			Periodical, // Sent every N minutes
			ActivatedFromStandby, // triggered by magnetic key removed (Il):
			ActivatedByManualAlarm, // Wake up trigger by manual alarm event   (Il)
			ActivatedAfterPowerOn, // ManualPowerOn   (Il)
			StandbyEntered, // Device disabled                          (Il)
			DeviceSTateChanged, // Contain reason and old state and new state
			ShortCheckStarted, // User started short check
			ShortCheckCanceled, // User canceled shortcheck
			ShortCheckSuccessful, // Check was succesfully finmished
			ShortCheckFailed, // Check failed
			SupplyVoltageTooLow // supply voltage too low
		}

		public ushort SessionEntryNumber { get; private set; }
		public DateTime TimeStamp { get; private set; }
		public SlsLogEntryType Type { get; private set; }

		public SlsLogEntry(byte[] chunk, ushort sequence, DateTime timeStamp, SlsLogEntryType type) : base(chunk)
		{
			SessionEntryNumber = sequence;
			TimeStamp = timeStamp;
			Type = type;
		}
	}
}
