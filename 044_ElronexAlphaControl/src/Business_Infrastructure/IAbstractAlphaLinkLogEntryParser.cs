/*
 * Log entry parser over byte lists. CanParseMessage tests a message, ParseMessage builds an entry,
 * and IsDefaultMessageParser marks a default.
 */
using System.Collections.Generic;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    internal interface IAbstractAlphaLinkLogEntryParser
    {
        bool IsDefaultMessageParser { get; }
        IAlphaLinkLogEntry ParseMessage(List<byte> messageData);

        bool CanParseMessage(List<byte> bytes);
    }
}
