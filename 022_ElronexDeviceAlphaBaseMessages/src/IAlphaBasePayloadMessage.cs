namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Represents message which transports nested payload.
    /// </summary>
    public interface IAlphaBasePayloadMessage : 
        IAlphaBaseMessageWithVcn // payload messages support routing
    {
        /// <summary>
        /// Gets or sets VCN origin.
        /// </summary>
        int vcn_source { get; set; }

        /// <summary>
        /// True of MB forms relayed message.
        /// </summary>
        bool is_relayed { get; set; }

    }
}
