/*
 * Exposes the static NetworkInterface.GetAllNetworkInterfaces call through INetworkInterface, so
 * callers depend on the interface instead of the static method.
 */
using System.Net.NetworkInformation;

namespace Elronex.AlphaService.Networking
{
  public class NetworkInterfaceWrapper : INetworkInterface
  {
    public NetworkInterface[] GetAllNetworkInterfaces()
    {
      return NetworkInterface.GetAllNetworkInterfaces();
    }
  }
}
