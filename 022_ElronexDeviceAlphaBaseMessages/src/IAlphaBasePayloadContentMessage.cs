namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Represents compact (binary string) message variants.
    /// </summary>
    public interface IAlphaBasePayloadContentMessage
    {
        /// <summary>
        /// Gets or sets content toggle bit.
        /// </summary>
        bool toggle_bit { get; set; }
    }
}
