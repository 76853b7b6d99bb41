/*
 * Holds one time-stamped numeric value, shown compactly in the debugger.
 */
using System;
using System.Diagnostics;

namespace MIVANOR.Datalog
{
    [DebuggerDisplay("TimeStamp = {TimeStamp}, Value = {Value}")]
    public class PlotData
    {
        public DateTime TimeStamp { get; set; }
        public double Value { get; set; }
    }
}
