namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Represents any message exchanged with an Alpha Base.
    /// </summary>
    public interface IAlphaBaseMessage
    {
    }
}
