/*
 * Log entry holding raw bytes and a length. It is filled from a byte list and can be cloned.
 */
using System.Collections.Generic;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    internal interface IAlphaLinkLogEntry
    {
        byte[] Data { get; }
        int Length { get; }

        void SetLogEntryData(List<byte> logData);

        IAlphaLinkLogEntry Clone();
    }
}
