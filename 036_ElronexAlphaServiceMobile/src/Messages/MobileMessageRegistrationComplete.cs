namespace Elronex.AlphaService.Mobile.Messages
{
    /// <summary>
    /// This message is sent when registration is complete (success true).
    /// </summary>
    public class MobileMessageRegistrationComplete
    {
        /// <summary>
        /// Success reports whether registration completed.
        /// </summary>
        public MobileMessageRegistrationComplete(bool success)
        {
            Success = success;
        }
        
        /// <summary>
        /// Is registration complete.
        /// </summary>
        public bool Success { get; private set; }
    }
}
