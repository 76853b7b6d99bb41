namespace Elronex.Device.AlphaBase.Messages.Icm
{
    /// <summary>
    /// This is the inner message sended from RFI module to ICM and will be included into DownMessage.
    /// For further information see ICM manual in "AlphaBase Komponenten"
    /// </summary>
    class IcmMessageFromIcmAttribute : IcmMessageAttribute
    {
        /// <summary>
        /// Defaults the sender to RadioModule and the receiver to ExternalPc.
        /// </summary>
        public IcmMessageFromIcmAttribute(IcmMessageCommand command)
            : this(command, AlphaBaseDeviceType.RadioModule, AlphaBaseDeviceType.ExternalPc)
        {
        }

        public IcmMessageFromIcmAttribute(IcmMessageCommand command, AlphaBaseDeviceType sender, AlphaBaseDeviceType receiver)
            : base(command, sender, receiver)
        {
        }
    }
}
