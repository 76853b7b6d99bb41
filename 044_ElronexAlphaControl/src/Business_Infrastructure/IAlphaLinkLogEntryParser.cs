/*
 * Generic parser tied by its constraint to a log entry type T. Parse still returns the interface,
 * not T.
 */
using System.Collections.Generic;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    internal interface IAlphaLinkLogEntryParser<T> where T : IAlphaLinkLogEntry
    {
        bool IsDefaultParser { get; }

        bool CanHandleMessage(List<byte> message);

        IAlphaLinkLogEntry Parse(List<byte> logData);
    }
}
