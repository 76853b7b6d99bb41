/*
 * Internal contract that reads every AlphaScout log entry and stores a batch of log entries.
 */
using System.Collections.Generic;

using Elronex.AlphaService.Database.Messages;

namespace Elronex.AlphaService.Database
{
    internal interface ILogDB
    {
        DatabaseLogGetAllAlphaScoutResponse GetAllLogAlphaScout();
        DatabaseLogAddResponse AddLog(IEnumerable<DatabaseLog> log);
    }
}
