/*
 * Holds a calibration timestamp and a flag telling whether Time holds a valid value; both setters
 * are internal to this assembly.
 */
using System;

namespace Elronex.Stellar.Data
{
    public class CalibrationTime
    {
        public CalibrationTime(DateTime time, bool isValidTime)
        {
            Time = time;
            IsValidTime = isValidTime;
        }

        public DateTime Time { get; internal set; }

        public bool IsValidTime { get; internal set; }
    }
}
