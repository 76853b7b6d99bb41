/*
 * Names the configuration flags, configuration registers and four general-purpose I/O pins that
 * reader configuration code can refer to by name.
 */
namespace Tag.MultiIsoInterface.Elatec
{
    public enum ConfigFlag
    {
        MultiTag,
        NewSerialMode,
        ExtendId,
        NoisyEnvironment,
        ResetRecoveryTimeMultiplier,
        ReqAExtendId,
        TagInfo
    }

    public enum ConfigRegister
    {
        ResetOffTime,
        ResetRecoveryTime,
        AFI
    }

    public enum GPIO
    {
        GPIO0,
        GPIO1,
        GPIO2,
        GPIO3
    }
}
