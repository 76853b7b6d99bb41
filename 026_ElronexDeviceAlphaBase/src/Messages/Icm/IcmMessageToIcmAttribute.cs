namespace Elronex.Device.AlphaBase.Messages.Icm
{
    /// <summary>
    /// This is the inner message sended from ICM to RFI module and will be included into DownMessage.
    /// For furhter information see ICM manual in "AlphaBase Komponenten"
    /// </summary>
    class IcmMessageToIcmAttribute : IcmMessageAttribute
    {
        /// <summary>
        /// Defaults the sender to ExternalPc and the receiver to RadioModule.
        /// </summary>
        public IcmMessageToIcmAttribute(IcmMessageCommand command)
            : this(command, AlphaBaseDeviceType.ExternalPc, AlphaBaseDeviceType.RadioModule)
        {
        }

        public IcmMessageToIcmAttribute(IcmMessageCommand command, AlphaBaseDeviceType sender, AlphaBaseDeviceType receiver)
            : base(command, sender, receiver)
        {
        }
    }
}
