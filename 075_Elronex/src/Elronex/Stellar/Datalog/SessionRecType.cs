/*
 * Session record type bytes grouped by high nibble: 0x01 timestamp, 0x1_ on and off records, and
 * 0x2_ event records.
 */
namespace Elronex.Stellar.Datalog
	{
	public enum SessionRecType : byte
		{
		TimeStampRecord = 0x01,

		OnRecord = 0x10,//16
		OffRecordNonMeasureMode = 0x11, //17
		OffRecordMeasureModeA = 0x12, //18
		OffRecordMeasureModeB = 0x13, //19
		OffRecordMeasureModeC = 0x14, //20

		GenericEventRecord = 0x20, //32
		AlarmRecord = 0x21, //33
		TagRecord = 0x22, //34
		QuickCheckRecord = 0x23, //35
		}
	}
