/*
 * Accepts the reply to an image check command only if it equals the expected CheckCode; otherwise
 * it throws ImageCheckException carrying both codes. Timeouts follow the same post-increment retry
 * rule as TargetCheck, translation errors fail at once, and any other object returns false.
 */
using System;
using Bootloader.WireTypes;
using Elronex.MessageHandling;
using Bootloader.Exceptions;

namespace Bootloader
{
    internal class VerifyImageCheck : CommunicationCheck
    {
        private readonly CheckCode _expectedTarget;

        public VerifyImageCheck(CheckCode expectedTarget, int retryLimit) : base(retryLimit)
        {
            _expectedTarget = expectedTarget;
        }

        public override bool Check(object parameter)
        {
            bool result = false;

            if (parameter is CheckCode)
            {
                var checkCode = (CheckCode)parameter;

                if (!_expectedTarget.Equals(checkCode))
                    throw new ImageCheckException(_expectedTarget, checkCode);

                // Resetting the count means a later timeout is counted from zero again.
                Retries = 0;

                result = true;                
            }
            else if (parameter is TimeoutObject)
            {
                // With RetryLimit 2, the first two timeouts return false, and the third sees a
                // count of 2 and throws.
                if (Retries++ >= RetryLimit)
                    throw new CommunicationFailureException(string.Format("Retries exceeded: {0} allowed.", RetryLimit));
            }
            else if (parameter is TranslationErrorObject)
            {
                throw new CommunicationFailureException(string.Format("Received invalid image verification message: 0x{0}", (parameter as TranslationErrorObject).ErrorBytes()));
            }


            return result;
        }
    }
}
