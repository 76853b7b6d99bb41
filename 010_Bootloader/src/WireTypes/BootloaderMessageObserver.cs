/*
 * Implements IMessageObserver, whose Notify accepts a message as a byte array.
 */
using Bootloader.WireTypes;
using Elronex.Extensions;
using Elronex.NetworkProtocols;

namespace Bootloader.WireTypes
{
  public class BootloaderMessageObserver : IMessageObserver
  {
    public BootloaderMessageObserver()
    {
    }

    public void Notify(byte[] message)
    {
    }
  }
}
