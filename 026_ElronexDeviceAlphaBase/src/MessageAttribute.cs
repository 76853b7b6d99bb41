using System;

namespace Elronex.Device.AlphaBase
{
  /// <summary>
  /// Identifies an AlphaBase (wire-)message type.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  abstract class MessageAttribute : Attribute
  {
    /// <summary>
    /// Tests, if a given byte-stream contains a message of this type.
    /// </summary>
    /// <param name="bytes">The byte-stream</param>
    /// <returns>True, if the byte-stream contains a message of this type</returns>
    internal abstract bool ContainedInStream(byte[] bytes);

    /// <summary>
    /// The minimal short message length.
    /// </summary>
    public int MinContentLength { get; set; }

    /// <summary>
    /// The sender of the message.
    /// </summary>
    public AlphaBaseDeviceType Sender { get; set; }

    /// <summary>
    /// The receiver of the message.
    /// </summary>
    public AlphaBaseDeviceType Receiver { get; set; }
  }

  /// <summary>
  /// Attribute used to identify an AlphaBase message in an AlphaBase message stream.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  class AlphaBaseMessageAttribute : MessageAttribute
  {
    /// <summary>
    /// MinContentLength is 10, and the checks read bytes 2, 3 and 5, so shorter input would index
    /// out of range.
    /// </summary>
    public AlphaBaseMessageAttribute(AlphaBaseMessageCommand command, 
      AlphaBaseDeviceType sender, AlphaBaseDeviceType receiver)
    {
      MinContentLength = 10;
      Command = command;
      Sender = sender;
      Receiver = receiver;
    }

    /// <summary>
    /// Tests, if a given byte-stream contains an AlphaBase message.
    /// </summary>
    /// <param name="bytes">The byte-stream</param>
    /// <returns>True, if it contains an AlphaBase message</returns>
    internal override bool ContainedInStream(byte[] bytes)
    {
      return HasExpectedSenderAndReceiver(bytes) && HasExpectedCommand(bytes);
    }

    public AlphaBaseMessageCommand Command { get; set; }

    /// <summary>
    /// Determines, if the given byte-stream contains the expected command code.
    /// </summary>
    /// <param name="bytes">The byte-stream</param>
    /// <returns>True, if the expected command code is containd in the byte-stream</returns>
    private bool HasExpectedCommand(byte[] bytes)
    {
      return bytes[5] == (byte)Command;
    }

    /// <summary>
    /// Determines, if the given byte-stream contains the expected sender and receiver.
    /// A receiver of 0 is accepted as well.
    /// </summary>
    /// <param name="bytes">The byte-stream</param>
    /// <returns>True, if the expected sender/receiver are contained in the byte-stream.</returns>
    protected virtual bool HasExpectedSenderAndReceiver(byte[] bytes)
    {
      // Byte 2 holds the sender and byte 3 the receiver; 0 in byte 3 is accepted for any receiver.
      return bytes[2] == (byte)Sender && (bytes[3] == 0 || bytes[3] == (byte)Receiver);
    }
  }

  /// <summary>
  /// Attribute used to identify an AlphaBase message that may also carry an alternative
  /// sender/receiver signature in an AlphaBase message stream.
  /// </summary>
  class HackedAlphaBaseMessageAttribute : AlphaBaseMessageAttribute
  {
    public HackedAlphaBaseMessageAttribute(AlphaBaseMessageCommand command, AlphaBaseDeviceType sender,
      AlphaBaseDeviceType receiver) : base(command, sender, receiver)
    {
    }

    /// <summary>
    /// Determines, if the given byte-stream contains the expected sender and receiver.
    /// </summary>
    /// <param name="bytes">The byte-stream</param>
    /// <returns>True, if the expected sender/receiver are contained in the byte-stream.</returns>
    protected override bool HasExpectedSenderAndReceiver(byte[] bytes)
    {
      // Also accepts the fixed pair 0x52 in byte 2 and 0x42 in byte 3, whatever Sender and
      // Receiver say.
      return base.HasExpectedSenderAndReceiver(bytes) || (bytes[2] == (byte)AlphaBaseDeviceType.RadioModule && bytes[3] == (byte)AlphaBaseDeviceType.BaseStation);
    }
  }
}
