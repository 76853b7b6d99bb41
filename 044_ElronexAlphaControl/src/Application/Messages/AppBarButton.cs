/*
 * Lists the application-bar buttons; a value of this enum travels in
 * CanShowAppBarButtonMessage.Button. No member has an explicit value, so each one's number is its
 * position counted from zero: CloseApp is 0 and ShutDown is 1. Inserting or reordering members
 * renumbers every member after that point.
 */
namespace Elronex.AlphaControl.Application.Messages
{
    /// <summary>
    /// The buttons of the application bar; CanShowAppBarButtonMessage asks about one of them.
    /// </summary>
    public enum AppBarButton
    {
        CloseApp,
        ShutDown,
        Print,
        PrintPreview,
        Search,
        Filter,
        List,
        Cards,
        SelectAll,
        SelectNone,
        SelectInverse,
        NewPerson,
        NewSector,
        NewTeam,
        IncidentData,
        AssociateToTeam,
        DeassociateFromTeam,
        EnterPersonName,
        EnterTeamName,
        EnterTeamTeamLeader,
        ShowIntervenants,
        HideIntervenants,
        TeamEditOrg,
        TeamEditTask,
        TelemetryAddPerson,
        TelemetryAddSector,
        TelemetryAddTeam,
        TelemetryEditTeam,
        TelemetryEvacuateAll,
        TelemetryGroupByNone,
        TelemetryGroupByPressure,
        TelemetryGroupByState,
        TelemetryIncidentData,
        TelemetryShowTelemetryBaseStations,
        TelemetryShowTelemetryFilter,
        TelemetryShowTelemetrySectors,
        TelemetryShowTelemetryTeams,
        TelemetryStatusView,
        TelemetryTaskForAll
    }
}
