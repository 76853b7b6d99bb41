/*
 * Decides whether an erase-image exchange succeeded by inspecting each object read back from the
 * device. A matching reply code resets the retry count and yields true. A timeout uses up one
 * retry and yields false. A mismatched code or an untranslatable frame throws at once.
 */
using Bootloader.Exceptions;
using Bootloader.WireTypes;
using Elronex.MessageHandling;

namespace Bootloader
{
    internal class EraseImageCheck : CommunicationCheck
    {
        /// <summary>
        /// Reply code the device must send for the check to pass.
        /// </summary>
        private readonly ReplyCode _expectedTarget;

        public EraseImageCheck(ReplyCode expectedTarget, int retryLimit)
            : base(retryLimit)
        {
            _expectedTarget = expectedTarget;
        }

        public override bool Check(object parameter)
        {
            bool result = false;
            if (parameter is ReplyCode)
            {
                if (!((ReplyCode) parameter).Equals(_expectedTarget))
                {
                    throw new AcknowledgementException(_expectedTarget, (ReplyCode) parameter);
                }
                Retries = 0;
                result = true;
            }
            else if (parameter is TimeoutObject)
            {
                // The post-increment compares the old count. With RetryLimit 3, the first three
                // consecutive timeouts return false and the fourth throws.
                if (Retries++ >= RetryLimit)
                {
                    throw new CommunicationFailureException(string.Format("Retries exceeded: {0} allowed.", RetryLimit));
                }
            }
            else if (parameter is TranslationErrorObject)
            {
                throw new CommunicationFailureException(string.Format("Received invalid erase image response message: 0x{0}", ((TranslationErrorObject) parameter).ErrorBytes()));
            }
            // Any other object type also yields false and leaves the retry count unchanged.
            return result;
        }
    }
}
