/*
 * Validates the reply to the target identification step. A TargetVersion reply succeeds if, unless
 * relaxed, the configured target IsCompatibleWith it; otherwise a TargetVersionMismatchException
 * is thrown. A TimeoutObject counts a retry, and other objects return false.
 */
using Bootloader.Exceptions;
using Bootloader.WireTypes;
using Elronex.MessageHandling;

namespace Bootloader
{
  public class TargetCheck : CommunicationCheck
  {
    private readonly TargetVersion expectedTarget;
    private readonly bool relaxed;

    public TargetCheck(TargetVersion expectedTarget, int retryLimit, bool relaxed)
      : base(retryLimit)
    {
      this.expectedTarget = expectedTarget;
      this.relaxed = relaxed;
    }

    public override bool Check(object parameter)
    {
      var success = false;
      if (parameter is TargetVersion)
      {
        // Relaxed mode accepts any TargetVersion without comparing signature, version, TargetId or
        // hardware.
        if (!relaxed)
        {
          if (!expectedTarget.IsCompatibleWith((TargetVersion) parameter))
          {
            throw new TargetVersionMismatchException(expectedTarget, (TargetVersion) parameter);
          }
        }

        // A success clears the count, so only an unbroken run of RetryLimit + 1 timeouts throws.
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
