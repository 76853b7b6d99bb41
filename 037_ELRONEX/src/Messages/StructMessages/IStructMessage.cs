namespace Messages.StructMessages
{
  /// <summary>
  /// Interface that allows for processing struct messages directly from raw byte array received over the wire.
  /// </summary>
  public interface IStructMessage
  {
    /// <summary>
    /// Returns a byte array of the message in network order
    /// </summary>
    byte[] Bytes { get; }
  }
}
