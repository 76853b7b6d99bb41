namespace Bootloader.Translator
{
    /// <summary>
    /// Turns one received packet into its wire type (TargetVersion, ApplicationVersion, CheckCode or ReplyCode) and
    /// checks the packet's framing.
    /// </summary>
    public interface ITranslator
    {
        object Translate(byte[] message);
        bool ValidatePacket(byte[] message, bool throwException);
    }
}
