/*
 * Base for reply checks; subclasses count failed replies in Retries against RetryLimit.
 */
namespace Elronex.MessageHandling
{
    public abstract class CommunicationCheck
    {
        protected readonly int RetryLimit;
        protected int Retries;

        public abstract bool Check(object parameter);

        protected CommunicationCheck(int retryLimit)
        {
            RetryLimit = retryLimit;
        }
    }
}
