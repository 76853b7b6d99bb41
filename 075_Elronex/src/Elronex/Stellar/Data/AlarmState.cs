namespace Elronex.Stellar.Data
{
    /// <summary>
    /// State byte of the ALTAIR PRO low and high alarm setpoints: which alarm is set and whether
    /// it is switched on.
    /// </summary>
    public enum AlarmState : byte
    {
        Low_NotActivated = 0x00,
        Low_Activated = 0x01,
        High_NotActivated = 0x02,
        High_Activated = 0x03,
        High_Stel_NotActivated = 0x04,
        High_Stel_Activated = 0x05
    }
}
