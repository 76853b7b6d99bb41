/*
 * Decides whether a reply acknowledges a command. A matching ReplyCode succeeds and clears the
 * retry count, mismatches and timeouts count against one shared limit, and an undecodable reply
 * fails at once.
 */
using Bootloader.Exceptions;
using Bootloader.WireTypes;
using Elronex.MessageHandling;

namespace Bootloader
{
    internal class AcknowledgementCheck : CommunicationCheck
    {
        private readonly ReplyCode _replyCode;

        public AcknowledgementCheck(ReplyCode replyCode, int retryLimit)
            : base(retryLimit)
        {
            _replyCode = replyCode;
        }

        public override bool Check(object parameter)
        {
            bool returnVar = false;

            if (parameter is ReplyCode)
            {
                if (((ReplyCode)parameter).Equals(_replyCode))
                {
                    Retries = 0;
                    returnVar = true;
                }
                else if (Retries++ >= RetryLimit)
                {
                    // Retries is compared before it is incremented, so with RetryLimit 3 the
                    // fourth consecutive failure throws.
                    throw new AcknowledgementException(_replyCode, (ReplyCode)parameter);
                }
            }
            else if (parameter is TimeoutObject)
            {
                if (Retries++ >= RetryLimit)
                {
                    throw new CommunicationFailureException(string.Format("Retries exceeded: {0} allowed.", RetryLimit));
                }
            }
			else if (parameter is TranslationErrorObject)
			{
			    throw new CommunicationFailureException(
					string.Format("Received invalid acknowledgement message: 0x{0}", ((TranslationErrorObject)parameter).ErrorBytes()));
			}

            // Any other parameter type returns false without using a retry.
            return returnVar;
        }
    }
}
