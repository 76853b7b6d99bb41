/*
 * Message type carrying only an edited team name as a string.
 */
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.Messages
{
    public class TelemetryTeamEditNameChanged
    {
        public string Name { get; set; }
    }
}
