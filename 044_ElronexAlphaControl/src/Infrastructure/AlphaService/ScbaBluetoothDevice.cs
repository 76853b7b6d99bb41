/*
 * Models an SCBA Bluetooth device found on a named node, built from a BluetoothDiscoveredDevice
 * message. The constructor records the discovery time, copies the id, block state, name and
 * addresses through Copy, and then sets Node and NetworkNode. Copy leaves the node names
 * untouched, so it can refresh an existing instance in place. There are two kinds of equality.
 * Against another instance, Equals compares Id, block state and Node. Against a message, it
 * compares only Id and block state, so for the same Id a false result means the reported block
 * state differs.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    public class ScbaBluetoothDevice : BlockableDevice, IScbaBluetoothDevice
    {
        public ScbaBluetoothDevice()
        {
        }

        public ScbaBluetoothDevice(string networkNodeName, string nodeName, BluetoothDiscoveredDevice sourceDevice)
        {
            this.Discovered = DateTime.Now;
            // Copy runs before the node names are assigned; it never writes Node or NetworkNode
            // itself.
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
            return string.Format("{0} - {1} [{2}]", Name, Id, Node);
        }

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
            if (obj == null)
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

            return Equals((ScbaBluetoothDevice)obj);
        }

        protected bool Equals(ScbaBluetoothDevice device)
        {
            // Name and the addresses are not compared, so two instances that differ only in those
            // fields count as equal.
            return Id.Equals(device.Id) && IsBlocked.Equals(device.IsBlocked) && string.Equals(BlockedBy, device.BlockedBy) && string.Equals(Node, device.Node);
        }

        public bool Equals(BluetoothDiscoveredDevice device)
        {
            // Compares Id and the two block fields only; Node, Name and the addresses play no part
            // here.
            return Id.Equals(device.Id) && (IsBlocked == device.blocked) && (BlockedBy == device.blocked_by);
        }

        public override int GetHashCode()
        {
            // Mixes the same four fields that Equals compares, so equal instances hash alike. Each
            // step multiplies by 397 and XORs in the next field. A null string or an empty Id adds
            // 0, and unchecked lets the products wrap around instead of throwing.
            unchecked
            {
                int hashCode = (Id != Guid.Empty ? Id.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsBlocked.GetHashCode();
                hashCode = (hashCode * 397) ^ (BlockedBy != null ? BlockedBy.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Node != null ? Node.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
