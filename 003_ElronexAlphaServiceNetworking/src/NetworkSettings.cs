/*
 * Holds the "Networking" settings section, with defaults of port 4711, NE port 4712 and address
 * Any, as declared through Setting attributes.
 */
using System.Net;
using Elronex.Library.Settings;

namespace Elronex.AlphaService.Networking
{
  [Setting(Name = "Networking")]
  public class NetworkSettings : INetworkSettings
  {
    #region Implementation of INetworkSettings

    [Setting(DefaultValue = 4711)]
    public int Port { get; set; }

    [Setting(DefaultValue = 4712)]
    public int NEPort { get; set; }

    [Setting(DefaultValue = "Any")]
    public IPAddress Address { get; set; }

    #endregion


    #region type override

    #region Overrides of Object

    /// <summary>
    /// Only Port and Address are compared, so two settings that differ only in NEPort are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (!(obj is NetworkSettings))
        return base.Equals(obj);

      NetworkSettings other = obj as NetworkSettings;
        
      return ((Port == other.Port) && (Equals(Address, other.Address)));
    }

    public override int GetHashCode()
    {
      // Example: with port 4711 and a null address the hash is 4711*397 ^ 0 = 1870267.
      return (Port * 397) ^ (Address != null ? Address.GetHashCode() : 0);
    }

    #endregion

    #endregion
  }
}
