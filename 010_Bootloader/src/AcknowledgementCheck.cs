using System;
using Elronex.MessageHandling;
using global::Bootloader.WireTypes;
using global::Bootloader.Exceptions;

namespace Bootloader
{
    /// <summary>
    /// This class is used to for the bootloader.
    /// </summary>
    public class AcknowledgementCheck : CommunicationCheck
    {
        private readonly ReplyCode replyCode;

        /// <summary>
        /// Constructor to set the reply code and retry count
        /// </summary>
        /// <param name="replyCode">Acknowledgement code</param>
        /// <param name="retryLimit">Number of time to try to receive a reply</param>
        public AcknowledgementCheck(ReplyCode replyCode, int retryLimit)
            : base(retryLimit)
        {
            this.replyCode = replyCode;
        }

        /// <summary>
        /// Checks to see if the reply matches the one that it's waiting for.
        /// </summary>
        /// <param name="parameter">The reply (an object)</param>
        /// <returns>True if the right reply is received from the target</returns>
        public override bool Check(object parameter)
        {
            // Stays false on a timeout that is still within the limit, or on any other reply type,
            // so the caller tries again.
            bool retVal = false;

            if (parameter is ReplyCode)
            {
                // A reply code that differs from the expected one is never retried; it throws at
                // once.
                if (!replyCode.Equals((ReplyCode)parameter))
                {
                    throw new AcknowledgementException(replyCode, (ReplyCode)parameter);
                }
                else
                {
                    // A good reply resets the count, so the retry limit applies to each wait, not
                    // to the whole session.
                    Retries = 0;
                    retVal = true;
                }
            }
            else if (parameter is TimeoutObject)
            { 
                // Post-increment compares the old count, so a limit of N allows N+1 timeouts
                // before this throws.
                if (Retries++ >= RetryLimit)
                {
                    throw new CommunicationFailureException(string.Format("Retries exceeded: {0} allowed.", RetryLimit));
                }
            }

            return retVal;
        }
    }
}
