/*
 * Represents one tag writer/reader reported by a node and classifies devices by their description
 * text. The static helpers match a description exactly against two known strings, and
 * GetDeviceType turns that into a TagWriterDevice value. An instance copies serial id, description
 * and block state from a response entry, while only the constructor sets Node, NetworkNode and
 * Discovered.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    public class AlphaTagWriterDevice : BlockableDevice, IAlphaTagWriterDevice
    {
        public static readonly string AlphaControlDeviceDescription = "alphaScout(R) Tag Writer / Reader";
        public static readonly string FirehawkDeviceDescription = "ICM(R) Tx Reader / ID Tag Writer";

        /// <summary>
        /// Exact, case-sensitive match; a null description gives false.
        /// </summary>
        public static bool IsAlphaControlDevice(string deviceDescription)
        {
            return AlphaControlDeviceDescription.Equals(deviceDescription);
        }

        public static bool IsFirehawkDevice(string deviceDescription)
        {
            return FirehawkDeviceDescription.Equals(deviceDescription);
        }

        /// <summary>
        /// Only the Firehawk text is tested, so any other description, including null or an unknown
        /// one, maps to AlphaTagWriter.
        /// </summary>
        public static TagWriterDevice GetDeviceType(string deviceDescription)
        {
            return IsFirehawkDevice(deviceDescription) ? TagWriterDevice.FireHawkM7Writer : TagWriterDevice.AlphaTagWriter;
        }

        public AlphaTagWriterDevice()
        {
        }

        public AlphaTagWriterDevice(string networkNodeName, string nodeName, AvailableTagWriterResponse.TagWriterDevice sourceDevice)
        {
            Discovered = DateTime.Now;
            Copy(sourceDevice);
            Node = nodeName;
            NetworkNode = networkNodeName;
        }

        public string SerialId { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            return string.Format("{0}:{1} [{2}]", Description, SerialId, Node);
        }

        public void Copy(AvailableTagWriterResponse.TagWriterDevice sourceDevice)
        {
            // A null entry leaves the copied fields as they were. From the constructor they stay
            // at their defaults while Node, NetworkNode and Discovered are still set.
            if (sourceDevice == null)
            {
                return;
            }

            SerialId = sourceDevice.serial_id;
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

            return Equals((AlphaTagWriterDevice) obj);
        }

        protected bool Equals(AlphaTagWriterDevice device)
        {
            // Block state is part of equality, so a device that becomes blocked or released no
            // longer equals its earlier copy.
            return string.Equals(SerialId, device.SerialId) && string.Equals(Description, device.Description)
                   && IsBlocked.Equals(device.IsBlocked) && string.Equals(BlockedBy, device.BlockedBy)
                   && string.Equals(Node, device.Node);
        }

        public bool Equals(AvailableTagWriterResponse.TagWriterDevice device)
        {
            // Node isn't compared, so an entry matches whatever node reported it.
            return SerialId == device.serial_id && Description == device.description
                   && IsBlocked == device.blocked && BlockedBy == device.blocked_by;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same five fields Equals compares; false hashes to 0 and true to 1.
                // With all strings null, a blocked device gives 0, then 0, then 0*397^1 = 1, then
                // 397, then 157609.
                var hashCode = (SerialId != null ? SerialId.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Description != null ? Description.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ IsBlocked.GetHashCode();
                hashCode = (hashCode*397) ^ (BlockedBy != null ? BlockedBy.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Node != null ? Node.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
