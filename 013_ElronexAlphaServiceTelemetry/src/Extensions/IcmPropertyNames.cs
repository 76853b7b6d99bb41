/*
 * Property names for an ICM, served by instance getters that each return their own member name as
 * a string. Several of these strings, such as "Id", "State" and "Notifications", also appear in
 * the base station, team, sector or notification name classes. Each class is independent, so equal
 * strings in different classes mean nothing on their own.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
    public class IcmPropertyNames
    {
        public string Id { get { return "Id"; } }
        public string FirefighterName { get { return "FirefighterName"; } }
        public string TeamName { get { return "TeamName"; } }
        public string Evacuation { get { return "Evacuation"; } }
        public string State { get { return "State"; } }
        public string PassAlarm { get { return "PassAlarm"; } }
        public string IncidentState { get { return "IncidentState"; } }
        /// <summary>
        /// From here to FinishedAt, the names ending in "At" name points in time. RemainingTime and
        /// Duration sit among them but do not end in "At".
        /// </summary>
        public string StartedAt { get { return "StartedAt"; } }
        public string CurrentStatusReceivedAt { get { return "CurrentStatusReceivedAt"; } }
        public string LostLinkRecognizedAt { get { return "LostLinkRecognizedAt"; } }
        public string StartBreathingRecognizedAt { get { return "StartBreathingRecognizedAt"; } }
        public string PressureCalculatedAt { get { return "PressureCalculatedAt"; } }
        public string RemainingTime { get { return "RemainingTime"; } }
        public string Duration { get { return "Duration"; } }
        public string IncidentStartedAt { get { return "IncidentStartedAt"; } }
        public string OnWayHomeStartedAt { get { return "OnWayHomeStartedAt"; } }
        public string FinishedAt { get { return "FinishedAt"; } }
        /// <summary>
        /// The last four names cover link loss, device status and the nested Peripherals and
        /// Notifications collections.
        /// </summary>
        public string HasLostLink { get { return "HasLostLink"; } }
        public string DeviceStatus { get { return "DeviceStatus"; } }
        public string Peripherals { get { return "Peripherals"; } }
        public string Notifications { get { return "Notifications"; } }
    }
}
