namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Represents any Alpha Base message which supports routing.
    /// 
    /// Routing is performed by matching VCN with radio.
    /// </summary>
    public interface IAlphaBaseMessageWithVcn : IAlphaBaseMessage
    {
        /// <summary>
        /// Gets or sets VCN.
        /// </summary>
        int vcn { get; set; }

    }
}
