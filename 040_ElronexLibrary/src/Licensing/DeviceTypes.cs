using System;

namespace Elronex.Library.Licensing
{
    /// <summary>
    /// Device families a licence covers (flags), and the tag writer kinds built on them: a writer
    /// kind carries the flags of the family it writes for.
    /// </summary>
    [Flags]
    public enum DeviceTypes
    {
        None = 0,
        Unknown = None,
        Alpha = 1,
        G1 = 2,
        M1 = 4,
        Sls = 8,
        SLS = Sls,

        G1TagWriter = G1,
        G1Writer = G1,
        Eranio = G1,
        SlsWriter = Sls,
        EraX = Sls,
        C900M1Writer = M1,
        FlimaX = M1,
        SlsAndM1TagWriter = Sls | M1
    }
}
