namespace Elronex.MessageHandling
{
    /// <summary>
    /// Enables the check for communication between instruments.
    /// </summary>
    public abstract class CommunicationCheck
    {
        /// <summary>
        /// Holds the limit passed at construction; derived Check implementations decide how it and
        /// Retries are used.
        /// </summary>
        protected readonly int RetryLimit;
        protected int Retries;

        public abstract bool Check(object parameter);

        protected CommunicationCheck(int retryLimit)
        {
            RetryLimit = retryLimit;
        }
    }
}
