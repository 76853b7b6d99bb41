/*
 * Holds one base station device as reported by a node. The constructor stamps the local discovery
 * time, fills the device fields from a response entry through Copy, then records the node and
 * network node names. Copy can run again later to refresh the device fields without touching Node,
 * NetworkNode or Discovered. Two instances are equal when Id, UsbSerial, Name and Node match. The
 * overload taking a response entry leaves Node out.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.BaseStation
{
    public class BaseStationDevice
    {
        /// <summary>
        /// Starts FirmwareVersion at 0.0 so it is non-null before any Copy; the other constructor
        /// chains here first.
        /// </summary>
        public BaseStationDevice()
        {
            FirmwareVersion = new Version();
        }

        public BaseStationDevice(string networkNodeName, string nodeName, AvailableBaseStationsResponse.BaseStationDevice sourceDevice) : this()
        {
            Discovered = DateTime.Now;
            Copy(sourceDevice);
            Node = nodeName;
            NetworkNode = networkNodeName;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string UsbSerial { get; set; }

        public string Serial { get; set; }

        public Version FirmwareVersion { get; set; }

        public bool IsPowerLost { get; set; }

        public int Power { get; set; }

        public int DeviceTypeId { get; set; }

        public string Node { get; set; }

        public string NetworkNode { get; set; }

        public DateTime Discovered { get; set; }

        public override string ToString()
        {
            return string.Format("{0}:{1} [{2}]", Name, UsbSerial, Node);
        }

        public void Copy(AvailableBaseStationsResponse.BaseStationDevice sourceDevice)
        {
            // The Guid constructor throws if sourceDevice.guid can't form a GUID, and since this
            // step runs first, no field has changed when it does.
            Id = new Guid(sourceDevice.guid);
            Name = sourceDevice.name;
            UsbSerial = sourceDevice.usb_serial_number;
            Serial = sourceDevice.serial_number;
            // Only major and minor are taken, so firmware 2.7 becomes Version 2.7 with Build and
            // Revision reading -1; a negative component throws.
            FirmwareVersion = new Version(sourceDevice.firmware_version_major, sourceDevice.firmware_version_minor);
            IsPowerLost = sourceDevice.is_power_lost;
            Power = sourceDevice.power;
            DeviceTypeId = sourceDevice.type_id;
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

            return Equals((BaseStationDevice) obj);
        }

        protected bool Equals(BaseStationDevice device)
        {
            return Id == device.Id && string.Equals(UsbSerial, device.UsbSerial) && string.Equals(Name, device.Name) && string.Equals(Node, device.Node);
        }

        public bool Equals(AvailableBaseStationsResponse.BaseStationDevice device)
        {
            // Node isn't compared, so an entry matches whatever node reported it; an unreadable
            // guid throws here as in Copy.
            return Id == new Guid(device.guid) && UsbSerial == device.usb_serial_number && Name == device.name;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Id is left out, which stays consistent with Equals because equal devices share
                // these three fields too. With UsbSerial hashing to 1 and Name and Node null:
                // 1*397^0 = 397, then 397*397^0 = 157609. Unchecked lets larger products wrap
                // instead of throwing.
                int hashCode = UsbSerial != null ? UsbSerial.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Node != null ? Node.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
