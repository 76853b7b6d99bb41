/*
 * Makes one receive drain every frame the base communication can decode, merging them into a
 * single AlphaBaseMessage, or returning null if none were decoded.
 */
using Elronex.Device.AlphaBase.Messages;
using Elronex.Device.Base;
using Elronex.Device.Contracts;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.Device.AlphaBase
{
  public class AlphaBaseCommunication : DeviceCommunication
  {
    public AlphaBaseCommunication(IDevice device, IMessageSerializer serializer, IMessageDeserializer deserializer, 
      IByteBuffer receiveBuffer) : base(device, serializer, deserializer, receiveBuffer)
    {

    }

    protected override bool CanTryDeserializeMessage(byte[] receivedBytes)
    {
      return true;
    }

    protected override IMessage DeserializeMessage()
    {
      var compoundMessage = new AlphaBaseMessage();
      IMessage message;

      do
      {
        // Each base result is cast to AlphaBaseMessage; for example, three buffered frames give
        // one message with three objects.
        message = base.DeserializeMessage();
        if (message != null)
          compoundMessage.AddRange(((AlphaBaseMessage)message).Objects);
      }
      while (message != null);

      if (compoundMessage.Objects.IsEmpty())
        return null;

      return compoundMessage;
    }
  }
}
