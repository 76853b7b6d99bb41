using System;
using Elronex.MessageHandling;
using global::Bootloader.WireTypes;
using global::Bootloader.Exceptions;

namespace Bootloader
{
    /// <summary>
    /// This class is used to for the bootloader with erase images.  How to validate what came back
    ///   from an erase with a bulk reset or a go command.
    /// </summary>
    public class EraseImageCheck : CommunicationCheck
    {
        private readonly ReplyCode expectedTarget;

        /// <summary>
        /// Contructor for the class
        /// </summary>
        /// <param name="expectedTarget">The expected target</param>
        /// <param name="retryLimit">The number of retries to try</param>
        public EraseImageCheck(ReplyCode expectedTarget, int retryLimit)
            : base(retryLimit)
        {
            this.expectedTarget = expectedTarget;
        }

        /// <summary>
        /// Overridden to confirm data that returned is the data that was expected
        /// </summary>
        /// <param name="parameter">The reply returned from the bootloading target</param>
        /// <returns>True if a good message came back from the bootloading target</returns>
        /// <remarks>
        /// This checks to see if the data is the expected information. If it is then a true is returned,
        ///   if it's not then an AcknowledgementException exception is thrown for the application to see.
        /// </remarks>
        public override bool Check(object parameter)
        {
            bool retVal = false;
            
            if (parameter is ReplyCode)
            {
                // Any mismatched code throws at once and is never retried; only timeouts use the
                // retry count.
                if (!expectedTarget.Equals((ReplyCode)parameter))
                {
                    throw new AcknowledgementException(expectedTarget, (ReplyCode)parameter);
                }
                else
                {
                    // A good reply resets the count, so each wait gets its own retries.
                    Retries = 0;
                    retVal = true;
                }
            }
            else if (parameter is TimeoutObject)
            {
                // The old count is compared before the increment, so a limit of N allows N+1
                // timeouts; other reply types return false without counting.
                if (Retries++ >= RetryLimit)
                {
                    throw new CommunicationFailureException(string.Format("Retries exceeded: {0} allowed.", RetryLimit));
                }
            }
            return retVal;
        }
    }
}
