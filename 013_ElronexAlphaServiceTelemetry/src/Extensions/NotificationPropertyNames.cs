/*
 * Notification property names: each instance getter returns its own member name as a string, such
 * as "ConfirmedBy" from ConfirmedBy.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
    public class NotificationPropertyNames
    {
        public string Id { get { return "Id"; } }
        public string Severity { get { return "Severity"; } }
        public string CreatedAt { get { return "CreatedAt"; } }
        public string ConfirmedAt { get { return "ConfirmedAt"; } }
        public string ConfirmedBy { get { return "ConfirmedBy"; } }
        public string IsLocal { get { return "IsLocal"; } }
    }
}
