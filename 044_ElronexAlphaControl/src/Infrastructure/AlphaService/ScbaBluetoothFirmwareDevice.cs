/*
 * A blockable Bluetooth firmware device built from a discovered-device message. It records its
 * discovery time and can later refresh its identity, block state and address from newer messages
 * through Copy. Two of these objects are equal when Id, block state, blocking party and Node all
 * match, and the hash code combines the same four fields, so the same device reported by two nodes
 * gives two unequal entries.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    public class ScbaBluetoothFirmwareDevice : BlockableDevice, IScbaBluetoothFirmwareDevice
    {
        public ScbaBluetoothFirmwareDevice()
        {
        }

        /// <summary>
        /// Discovered uses local time. Copy does not touch Node or NetworkNode, so setting them
        /// afterwards loses nothing.
        /// </summary>
        public ScbaBluetoothFirmwareDevice(string networkNodeName, string nodeName,
            BluetoothDiscoveredDevice sourceDevice)
        {
            Discovered = DateTime.Now;
            Copy(sourceDevice);
            Node = nodeName;
            NetworkNode = networkNodeName;
        }
        
        public Guid Id { get; set; }
        
        public string Name { get; set; }
        
        public string Address { get; set; }
        
        public long AddressAsLong { get; set; }
        
        public override string ToString()
        {
            return $"{Name} - {Id} [{Node}]";
        }

   
        /// <summary>
        /// Overwrites Id as well, so after this call the object takes its identity from the
        /// message. Node and NetworkNode are kept.
        /// </summary>
        public void Copy(BluetoothDiscoveredDevice sourceDevice)
        {
            Id = sourceDevice.Id;
            BlockedBy = sourceDevice.blocked_by;
            IsBlocked = sourceDevice.blocked;
            Name = sourceDevice.name;
            Address = sourceDevice.address;
            AddressAsLong = sourceDevice.address_as_long;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a subclass instance never equals a base instance
            // even with identical fields.
            if (obj.GetType() != GetType()) return false;
            return Equals((ScbaBluetoothFirmwareDevice) obj);
        }

        protected bool Equals(ScbaBluetoothFirmwareDevice device)
        {
            if (Id.Equals(device.Id))
                if (IsBlocked.Equals(device.IsBlocked) && string.Equals(BlockedBy, device.BlockedBy))
                    return string.Equals(Node, device.Node);
            return false;
        }

        /// <summary>
        /// Name and Address are left out, so a message that differs from this device only in name
        /// or address is still equal.
        /// </summary>
        public bool Equals(BluetoothDiscoveredDevice device)
        {
            return Id.Equals(device.Id) &&
                   IsBlocked == device.blocked &&
                   BlockedBy == device.blocked_by;
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply by 397 wrap on overflow instead of throwing. Each step
            // is hash = hash * 397 XOR next field hash, with null or empty fields contributing 0.
            unchecked
            {
                var hashCode = (Id != Guid.Empty ? Id.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsBlocked.GetHashCode();
                hashCode = (hashCode * 397) ^ (BlockedBy != null ? BlockedBy.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Node != null ? Node.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
