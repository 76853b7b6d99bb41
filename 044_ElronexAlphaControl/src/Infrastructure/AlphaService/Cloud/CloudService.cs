/*
 * Tracks one cloud connection reported by a node and decides when a newer response should replace
 * it. Copy loads the content fields along with a session guid and response counter, and resets the
 * mismatch count. HasValidChange compares an incoming response against the stored content and uses
 * that session guid and counter to filter out stale or sporadic differences before a caller copies
 * the response in. Two instances are equal when their content fields, Node and Version match, and
 * GetHashCode mixes the same fields.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.Cloud
{
    public sealed class CloudService : IEquatable<CloudService>, IEquatable<AvailableCloudConnectionResponse>
    {
        /// <summary>
        /// Number of differing responses from a foreign session that HasValidChange tolerates; the
        /// one after that is accepted.
        /// </summary>
        public const int MaxIgnoreMismatch = 3;

        public CloudService(string networkNodeName, string nodeName, AvailableCloudConnectionResponse sourceConnection)
        {
            Discovered = DateTime.Now;
            Copy(sourceConnection);
            Node = nodeName;
            NetworkNode = networkNodeName;
        }

        public string Name { get; set; }
        public bool IsRegistered { get; set; }
        public bool IsBooting { get; set; }
        public string ComputerName { get; set; }

        public string NodeName { get; set; }
        public string CustomerName { get; set; }
        public Version Version { get; set; }
        public string Node { get; set; }
        public string NetworkNode { get; set; }
        public DateTime Discovered { get; set; }
        public TypeOfDevice DeviceType { get; set; }
        /// <summary>
        /// SessionGuid, ResponseCounter and MismatchCounter are read and written only by Copy and
        /// HasValidChange.
        /// </summary>
        private Guid SessionGuid { get; set; }
        private int ResponseCounter { get; set; }
        private int MismatchCounter { get; set; }

        public override string ToString()
        {
            return string.Format("{0} [{1}] - {2}", Name, Node, DeviceType);
        }

        public void Copy(AvailableCloudConnectionResponse sourceConnection)
        {
            Name = sourceConnection.name;
            NodeName = sourceConnection.node_name;
            CustomerName = sourceConnection.customer_name;
            IsRegistered = sourceConnection.is_registered;
            // The cast doesn't check the range, so a device_type outside 1 to 5, including 0,
            // gives an unnamed TypeOfDevice value.
            DeviceType = (TypeOfDevice)sourceConnection.device_type;
            Version = GetVersion(sourceConnection);
            SessionGuid = sourceConnection.SessionGuid;
            ResponseCounter = sourceConnection.response_counter;
            MismatchCounter = 0;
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
            return Equals((CloudService) obj);
        }

        public bool Equals(CloudService other)
        {
            // IsBooting, ComputerName, DeviceType, NetworkNode and Discovered take no part, so
            // instances differing only there are equal.
            return string.Equals(Name, other.Name) && Equals(IsRegistered, other.IsRegistered) && string.Equals(NodeName, other.NodeName) && string.Equals(CustomerName, other.CustomerName) && string.Equals(Node, other.Node) && Version.Equals(other.Version);
        }

        /// <summary>
        /// Node is left out because the response has no node; only the content fields are
        /// compared.
        /// </summary>
        public bool Equals(AvailableCloudConnectionResponse other)
        {
            return string.Equals(Name, other.name) && string.Equals(NodeName, other.node_name) && Equals(IsRegistered, other.is_registered) && string.Equals(CustomerName, other.customer_name) && Version.Equals(GetVersion(other));
        }

        /// <summary>
        /// Returns false when the response matches the stored content; because DeviceType isn't
        /// compared, a change only in device_type never counts. From the same session it accepts a
        /// counter that hasn't gone backwards: stored 10, incoming 12 passes, 9 is rejected. From
        /// another session the count rises on each differing response and passes only once it
        /// exceeds MaxIgnoreMismatch: the first, second and third are rejected and the fourth
        /// passes. An equal response doesn't reset the count, but a same-session difference or a
        /// Copy does.
        /// </summary>
        public bool HasValidChange(AvailableCloudConnectionResponse other)
        {
            if (!Equals(other))
            {
                if (other.SessionGuid.Equals(SessionGuid))
                {
                    MismatchCounter = 0;
                    return other.response_counter >= ResponseCounter;
                }

                // if there is a mismatch allow few mismatches
                return ++MismatchCounter > MaxIgnoreMismatch;
            }

            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (NodeName != null ? NodeName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (CustomerName != null ? CustomerName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (IsRegistered ? 1 : 0);
                hashCode = (hashCode*397) ^ (Node != null ? Node.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Version != null ? Version.GetHashCode() : 0);
                return hashCode;
            }
        }

        private Version GetVersion(AvailableCloudConnectionResponse connection)
        {
            // All four components are used; a negative one makes the Version constructor throw.
            return new Version(connection.version_major, connection.version_minor, connection.version_build, connection.version_revision);
        }

        public enum TypeOfDevice
        {
            Unknown = 1,
            Legacy = 2,
            Hub = 3,
            Ecb = 4,
            Monitoring = 5,
        }
    }
}
