/*
 * Represents one SLS tag writer reported by a node. It takes a Guid serial id, port name,
 * description and block state from a response entry through Copy. The constructor stamps the
 * discovery time before copying and sets the node names after it. Instance equality and the hash
 * cover those fields plus Node, while the overload for an entry leaves Node out.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    public class SlsTagWriterDevice : BlockableDevice, ISlsTagWriterDevice
    {
        public SlsTagWriterDevice()
        {
        }

        public SlsTagWriterDevice(string networkNodeName, string nodeName, AvailableSLSTagWriterResponse.SLSTagWriterDevice sourceDevice)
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
            // Returns without change on a null entry, so a device built from null keeps default
            // fields but still gets its node names.
            if (sourceDevice == null)
            {
                return;
            }

            // A null or badly formed serial_id makes Guid.Parse throw before port name,
            // description or block state are copied.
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

            return Equals((SlsTagWriterDevice) obj);
        }

        protected bool Equals(SlsTagWriterDevice device)
        {
            return SerialId == device.SerialId && string.Equals(PortName, device.PortName)
                   && string.Equals(Description, device.Description) && IsBlocked.Equals(device.IsBlocked)
                   && string.Equals(BlockedBy, device.BlockedBy)
                   && string.Equals(Node, device.Node);
        }

        public bool Equals(AvailableSLSTagWriterResponse.SLSTagWriterDevice device)
        {
            // Compares the Guid's lowercase hyphenated text with serial_id as written. A serial_id
            // sent in braces or upper case parses in Copy but fails this comparison, so the entry
            // reads as different.
            return SerialId.ToString() == device.serial_id && PortName == device.port_name && Description == device.description
                   && IsBlocked == device.blocked && BlockedBy == device.blocked_by;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashing starts from SerialId directly because a Guid is never null; the
                // remaining fields follow Equals, and unchecked lets the 397 products wrap.
                var hashCode = SerialId.GetHashCode();
                hashCode = (hashCode*397) ^ (PortName != null ? PortName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Description != null ? Description.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ IsBlocked.GetHashCode();
                hashCode = (hashCode*397) ^ (BlockedBy != null ? BlockedBy.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Node != null ? Node.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
