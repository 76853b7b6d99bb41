namespace Elronex.Device.Contracts
{
	/// <summary>
	/// Deserializes bytes to messages
	/// </summary>
	public interface IMessageDeserializer
	{
		/// <summary>
		/// Returns null when bytes do not yet form a message.
		/// </summary>
		IMessage FromArray(byte[] bytes);
	}

	/// <summary>
	/// Serializes <see cref="IMessage"/> to bytes
	/// </summary>
	public interface IMessageSerializer
	{
		byte[] ToArray(IMessage message);
	}
}
