/*
 * Holds a device's serial, description, blocked state and network endpoint; ToString shows them as
 * Host:Port Description [SerialId], e.g. "dev:4000 Pump [A1]".
 */
namespace Elronex.AlphaControl.Domain.Models
{
    public class AlphaLinkDeviceModel
    {
        public string SerialId { get; set; }

        public string Description { get; set; }

        public bool IsBlocked { get; set; }

        public string BlockedBy { get; set; }

        public string Host { get; set; }
        public int Port { get; set; }

        public override string ToString()
        {
            return string.Format("{0}:{1} {2} [{3}]", Host, Port, Description, SerialId);
        }
    }
}
