/*
 * Defines the message types of the telemetry screen, none of which has behaviour of its own.
 * Classes with no members carry their meaning by their type alone. Most of the rest carry their
 * data in settable properties filled by the publisher. TelemetryShowTeamDetailsMessage and the two
 * grouping messages take their value in the constructor and keep it read-only.
 */
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.Messages
{
    /// <summary>
    /// No members: publishing an instance is the whole message.
    /// </summary>
    public class TelemetryShowFilterMessage
    {
    }

    public class TelemetryShowSectorsMessage
    {
    }

    public class TelemetryShowTeamsMessage
    {
    }

    public class TelemetryShowBaseStationsMessage
    {
    }

    public class TelemetryShowMonitoringMessage
    {
    }

    public class TelemetryIncidentDataMessage
    {
    }

    public class TelemetryEvacuateAllMessage
    {
    }

    public class TelemetryTaskForAllMessage
    {
    }

    public class TelemetryCloseAlarmsMessage
    {
    }

    public class TelemetryFilterChangeMessage
    {
    }

    public class TelemetryTeamNewMessage
    {
        /// <summary>
        /// Team is not checked here, so a message published without it carries null.
        /// </summary>
        public ITeam Team { get; set; }
    }

    public class TelemetryTeamEditMessage
    {
        public ITeam Team { get; set; }
    }

    public class TelemetryTeamOnlyEditMessage
    {
        public ITeam Team { get; set; }
    }

    public class TelemetryTeamEditMembersMessage
    {
        public ITeam Team { get; set; }
    }

    public class TelemetryTeamEditPressureMessage
    {
        public ITeam Team { get; set; }
    }

    public class TelemetryTeamTimerStop
    {
        public ITeam Team { get; set; }
    }

    public class TelemetryTeamTimerPause
    {
        public ITeam Team { get; set; }
    }

    public class TelemetryTeamTimerResume
    {
        public ITeam Team { get; set; }
    }

    public class TelemetryTeamTimerStart
    {
        public ITeam Team { get; set; }

        /// <summary>
        /// A plain int with no range check in this class; any limit on the timer length rests with
        /// publisher and receiver.
        /// </summary>
        public int Minutes { get; set; }
    }

    public class TelemetryShowTeamDetailsMessage
    {
        /// <summary>
        /// Unlike the settable team messages above, the team is fixed at construction and can't be
        /// swapped after publishing.
        /// </summary>
        public TelemetryShowTeamDetailsMessage(ITeam team)
        {
            Team = team;
        }

        public ITeam Team { get; private set; }
    }

    public class TelemetryPersonNewMessage
    {
        public ITeam Team { get; set; }

        public IIcm Icm { get; set; }
    }

    public class TelemetryPersonEditMessage
    {
        public ITeam Team { get; set; }

        public IIcm Icm { get; set; }
    }

    public class TelemetryPersonEditPressureMessage
    {
        public ITeam Team { get; set; }

        public IIcm Icm { get; set; }
    }

    public class TelemetrySectorNewMessage
    {
        public ISector Sector { get; set; }

        public ITeam Team { get; set; }
    }

    public class TelemetrySectorEditMessage
    {
        public ISector Sector { get; set; }
    }

    public class TelemetryBaseStationEditMessage
    {
        public IBaseStation BaseStation { get; set; }

        public string BaseStationName { get; set; }

        /// <summary>
        /// Holds the computer name from before the edit alongside ComputerName, so a receiver can
        /// compare the two.
        /// </summary>
        public string OriginalComputerName { get; set; }

        public string ComputerName { get; set; }
    }

    public class TelemetryHeadlineChangedMessage
    {
        public string NewHeadline { get; set; }
    }

    public class TelemetryGroupByMessage
    {
        public TelemetryGroupByMessage(TelemetryGrouping groupBy)
        {
            GroupBy = groupBy;
        }

        public TelemetryGrouping GroupBy { get; private set; }
    }

    /// <summary>
    /// Published synchronously; the screen that groups answers in IsGroupedBy.
    /// </summary>
    public class TelemetryIsGroupedByMessage
    {
        public TelemetryIsGroupedByMessage(TelemetryGrouping groupBy)
        {
            GroupBy = groupBy;
        }

        public TelemetryGrouping GroupBy { get; private set; }

        public bool IsGroupedBy { get; set; }
    }
}
