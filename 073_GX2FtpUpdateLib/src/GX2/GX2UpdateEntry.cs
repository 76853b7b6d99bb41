/*
 * One device to update. FtpSession's worker writes ErrorCode. Equality compares addresses, so
 * collections treat same-address entries as duplicates.
 */
using System;
using System.Net;
using ELRONEX.Core.Containers;

namespace GX2FtpUpdateLib.GX2 {
  public class GX2UpdateEntry : IEquatable<GX2UpdateEntry> {
    public IPAddress IpAddress { get; private set; }
    public ushort ErrorCode { get; set; }

    public GX2UpdateEntry(IPAddress ipAddress) {
      IpAddress = ipAddress;
    }

    public bool Equals(GX2UpdateEntry other) {
      return IpAddress.Address == other.IpAddress.Address;
    }
  }
}
