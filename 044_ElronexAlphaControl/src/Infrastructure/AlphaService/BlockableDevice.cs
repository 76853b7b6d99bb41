/*
 * Abstract base holding a device's node names, block state and blocker; ToString returns the node
 * name.
 */
using System;
using Elronex.AlphaService.Networking.Peer;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    public abstract class BlockableDevice : IBlockableDevice
    {
        protected BlockableDevice()
        {

        }

        protected BlockableDevice(string networkNodeName, string nodeName)
        {
            // Only this constructor stamps Discovered, in local time; the parameterless one leaves
            // it at default(DateTime).
            Discovered = DateTime.Now;
            Node = nodeName;
            NetworkNode = networkNodeName;
        }

        public bool IsBlocked { get; set; }
        public string BlockedBy { get; set; }
        public string Node { get; set; }
        public string NetworkNode { get; set; }
        public DateTime Discovered { get; set; }

        public override string ToString()
        {
            return Node;
        }
    }
}
