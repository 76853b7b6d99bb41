/*
 * Treats a uint as a valid address unless it equals UInt32.MaxValue, so zero counts as valid.
 */
using System;

namespace MIVANOR.Datalog.Legacy
{
    public static class G1DatalogExtensions
    {
        public static bool ValidAddress(this uint entry)
        {
            return !(entry == UInt32.MaxValue);
        }


    }
}
