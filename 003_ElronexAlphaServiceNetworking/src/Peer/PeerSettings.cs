/*
 * Settings read under the name Networking.Peer, each property taking its default from its Setting
 * attribute.
 */
namespace Elronex.AlphaService.Networking.Peer
{
  using System.Net;
  using Library.Settings;

  [Setting(Name = "Networking.Peer")]
  public class PeerSettings : IPeerSettings
  {
    [Setting(DefaultValue = true)]
    public bool IsActive { get; set; }

    [Setting(DefaultValue = true)]
    public bool CanSendUdpPing { get; set; }

    [Setting(DefaultValue = 4747)]
    public int Port { get; set; }

    [Setting(DefaultValue = "239.1.1.1")]
    public IPAddress MulticastGroup { get; set; }

    [Setting(DefaultValue = 3)]
    public int Ttl { get; set; }

    public override bool Equals(object obj)
    {
      // Objects that are not IPeerSettings fall back to the base Equals. Otherwise IsActive, Port,
      // MulticastGroup and Ttl are compared, but CanSendUdpPing is not.
      if (!(obj is IPeerSettings))
        return base.Equals(obj);

      var that = obj as IPeerSettings;
      return IsActive == that.IsActive
        && Port == that.Port
        && Equals(MulticastGroup, that.MulticastGroup)
        && Ttl == that.Ttl;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // With the defaults, 4747 * 397 = 1884559 is XORed with 3 * 794 = 2382 and then with the
        // group's hash. IsActive does not enter the hash.
        var result = Port * 397;
        result = result ^ (Ttl * 794);
        result = result ^ (MulticastGroup != null ? MulticastGroup.GetHashCode() : 0);
        return result;
      }
    }
  }
}
