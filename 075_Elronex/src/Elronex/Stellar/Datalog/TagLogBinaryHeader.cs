namespace Elronex.Stellar.Datalog
{
    /// <summary>
    /// Kind of a session log entry, held in byte 5 of each record.
    /// </summary>
    public enum TagLogBinaryHeader : byte
    {
        EventTime = 0x01,
        GasOn = 0x02,
        GasOffNonMeasureMode = 0x03,
        GasOffMeasureModeA = 0x04,
        GasOffMeasureModeB = 0x05,
        GasOffMeasureModeC = 0x06,
        GenericEvent = 0x07,
        AlarmEvent = 0x08,
        Tag = 0x09
    }
}
