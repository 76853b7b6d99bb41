/*
 * Validates the reply to an image check. A CheckCode reply must equal the expected one exactly, or
 * an ImageCheckException is thrown; no relaxed mode exists. A TimeoutObject counts toward the
 * inherited retry limit.
 */
using System;
using Bootloader.Exceptions;
using Bootloader.WireTypes;
using Elronex.MessageHandling;

namespace Bootloader
{
  public class VerifyImageCheck : CommunicationCheck
  {
    private readonly CheckCode expectedTarget;

    public VerifyImageCheck(CheckCode expectedTarget, int retryLimit)
      : base(retryLimit)
    {
      this.expectedTarget = expectedTarget;
    }

    public override bool Check(object parameter)
    {
      var success = false;
      if (parameter is CheckCode)
      {
        // A reply differing only in CheckResponse, such as 0x51 against an expected 0x01, throws
        // at once instead of being retried.
        if (!expectedTarget.Equals((CheckCode)parameter))
          throw new ImageCheckException(expectedTarget, (CheckCode)parameter);

        Retries = 0;
        success = true;
      }
      else if (parameter is TimeoutObject)
      {
        if (Retries++ >= RetryLimit)
          throw new CommunicationFailureException(string.Format("Retries exceeded: {0} allowed.", RetryLimit));
      }
      return success;
    }
  }
}
