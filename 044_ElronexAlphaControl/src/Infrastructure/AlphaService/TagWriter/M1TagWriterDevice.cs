/*
 * Represents one M1 tag writer reported by a node, built from an SLS tag writer response entry.
 * Copy parses the entry's serial id into a Guid and takes the port name, description and block
 * state. The constructor adds the discovery time and node names afterwards. Equality between
 * instances compares all of these plus Node, and the overload for an entry compares them without
 * Node.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    public class M1TagWriterDevice : BlockableDevice, IM1TagWriterDevice
    {
        public M1TagWriterDevice()
        {
        }

        public M1TagWriterDevice(string networkNodeName, string nodeName, AvailableSLSTagWriterResponse.SLSTagWriterDevice sourceDevice)
        {
            Discovered = DateTime.Now;
            Copy(sourceDevice);
            Node = nodeName;
            NetworkNode = networkNodeName;
        }

        public Guid SerialId { get; set; }
        public string PortName { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            return string.Format("{0}:{1} [{2}]", PortName, SerialId, Node);
        }

        public void Copy(AvailableSLSTagWriterResponse.SLSTagWriterDevice sourceDevice)
        {
            // A null entry changes nothing and doesn't throw.
            if (sourceDevice == null)
            {
                return;
            }

            // Guid.Parse throws on a null or non-GUID serial_id, leaving the remaining fields
            // uncopied; it accepts several layouts and either letter case.
            SerialId = Guid.Parse(sourceDevice.serial_id);
            PortName = sourceDevice.port_name;
            Description = sourceDevice.description;
            BlockedBy = sourceDevice.blocked_by;
            IsBlocked = sourceDevice.blocked;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((M1TagWriterDevice)obj);
        }

        protected bool Equals(M1TagWriterDevice device)
        {
            return SerialId == device.SerialId && string.Equals(PortName, device.PortName)
                   && string.Equals(Description, device.Description) && IsBlocked.Equals(device.IsBlocked)
                   && string.Equals(BlockedBy, device.BlockedBy)
                   && string.Equals(Node, device.Node);
        }

        public bool Equals(AvailableSLSTagWriterResponse.SLSTagWriterDevice device)
        {
            // The Guid is turned back into lowercase hyphenated text before comparing. An entry
            // with serial_id {AB12CD34-5678-90EF-AB12-CD34567890EF} is accepted by Copy, yet here
            // it compares against ab12cd34-5678-90ef-ab12-cd34567890ef and doesn't match.
            return SerialId.ToString() == device.serial_id && PortName == device.port_name && Description == device.description
                   && IsBlocked == device.blocked && BlockedBy == device.blocked_by;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // SerialId always contributes since a Guid can't be null; the rest mirrors Equals
                // so equal instances hash alike.
                var hashCode = SerialId.GetHashCode();
                hashCode = (hashCode * 397) ^ (PortName != null ? PortName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsBlocked.GetHashCode();
                hashCode = (hashCode * 397) ^ (BlockedBy != null ? BlockedBy.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Node != null ? Node.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
