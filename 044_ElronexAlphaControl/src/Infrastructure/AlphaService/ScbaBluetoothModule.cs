/*
 * Models an SCBA Bluetooth module found on a named node, built from a BluetoothDiscoveredDevice
 * message. Only the id and block state are taken from the message. The constructor stamps the
 * discovery time, copies those fields through Copy, then sets the node names, which Copy never
 * touches. Equality with another module also compares Node. Equality with a message compares only
 * Id and block state, so a mismatch for the same Id signals a block change.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    public class ScbaBluetoothModule : BlockableDevice, IScbaBluetoothModule
    {
        public ScbaBluetoothModule()
        {
        }

        public ScbaBluetoothModule(string networkNodeName, string nodeName, BluetoothDiscoveredDevice sourceDevice)
        {
            Discovered = DateTime.Now;
            // Copy must run before Node and NetworkNode are set, since it does not assign them.
            Copy(sourceDevice);
            Node = nodeName;
            NetworkNode = networkNodeName;
        }

        public Guid Id { get; set; }

        public override string ToString()
        {
            return string.Format("{0} [{1}]", Id, Node);
        }

        public void Copy(BluetoothDiscoveredDevice sourceDevice)
        {
            Id = sourceDevice.Id;
            BlockedBy = sourceDevice.blocked_by;
            IsBlocked = sourceDevice.blocked;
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

            return Equals((ScbaBluetoothModule)obj);
        }

        protected bool Equals(ScbaBluetoothModule device)
        {
            // Block state and Node are part of the identity, so a module that changes its blocked
            // status is no longer equal to its earlier state.
            return Id.Equals(device.Id) && IsBlocked.Equals(device.IsBlocked) && string.Equals(BlockedBy, device.BlockedBy) && string.Equals(Node, device.Node);
        }

        public bool Equals(BluetoothDiscoveredDevice device)
        {
            return Id.Equals(device.Id) && (IsBlocked == device.blocked) && (BlockedBy == device.blocked_by);
        }

        public override int GetHashCode()
        {
            // Uses the same fields as Equals, multiplied by 397 and XORed in turn. Null strings
            // and an empty Id count as 0, and unchecked allows wraparound.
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
