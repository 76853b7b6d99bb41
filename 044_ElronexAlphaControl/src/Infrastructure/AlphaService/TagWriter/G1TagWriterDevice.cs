/*
 * Represents one G1 tag writer reported by a node, identified by a guid and carrying a tag type
 * and block state. The constructor stamps the discovery time, copies from a response entry, then
 * sets the node names. Equality against another instance also covers Node, while the overload for
 * a response entry doesn't.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    public class G1TagWriterDevice : BlockableDevice, IG1TagWriterDevice
    {
        public G1TagWriterDevice()
        {
        }

        public G1TagWriterDevice(string networkNodeName, string nodeName, AvailableG1TagWriterResponse.G1TagWriterDevice sourceDevice)
        {
            Discovered = DateTime.Now;
            Copy(sourceDevice);
            Node = nodeName;
            NetworkNode = networkNodeName;
        }

        public Guid Id { get; set; }
        public AvailableG1TagWriterResponse.G1TagWriterDevice.TagType TagType { get; set; }

        public override string ToString()
        {
            return string.Format("{0} [{1}]", Id, Node);
        }

        public void Copy(AvailableG1TagWriterResponse.G1TagWriterDevice sourceDevice)
        {
            // A null entry throws here, and the Guid constructor throws on a value it can't read;
            // either way no field has changed yet.
            Id = new Guid(sourceDevice.guid);
            TagType = sourceDevice.tagType;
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

            return Equals((G1TagWriterDevice) obj);
        }

        protected bool Equals(G1TagWriterDevice device)
        {
            // Id, TagType, block state and Node must all agree, so a change of tag type alone
            // makes two instances unequal.
            return Id.Equals(device.Id) && IsBlocked.Equals(device.IsBlocked)
                   && string.Equals(BlockedBy, device.BlockedBy) && string.Equals(Node, device.Node)
                   && TagType.Equals(device.TagType);
        }

        public bool Equals(AvailableG1TagWriterResponse.G1TagWriterDevice device)
        {
            // Parses the entry's guid on every call, so an unreadable value throws here as in
            // Copy.
            return Id == new Guid(device.guid) && IsBlocked == device.blocked
                   && BlockedBy == device.blocked_by && TagType == device.tagType;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the five fields Equals compares, so equal instances hash alike; unchecked
                // lets the products wrap on overflow.
                int hashCode = Id != Guid.Empty ? Id.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ TagType.GetHashCode();
                hashCode = (hashCode * 397) ^ IsBlocked.GetHashCode();
                hashCode = (hashCode * 397) ^ (BlockedBy != null ? BlockedBy.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Node != null ? Node.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
