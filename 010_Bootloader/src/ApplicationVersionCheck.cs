/*
 * Judges each reply in the application-version step: an ApplicationVersion reply succeeds, a
 * TimeoutObject counts toward the inherited retry limit, and any other object returns false
 * without changing Retries. Unless relaxed, the configured version must be GreaterThan the
 * reply's.
 */
using Bootloader.Exceptions;
using Bootloader.WireTypes;
using Elronex.MessageHandling;

namespace Bootloader
{
  public class ApplicationVersionCheck : CommunicationCheck
  {
    private readonly ApplicationVersion applicationVersion;
    private readonly bool relaxed;

    public ApplicationVersionCheck(ApplicationVersion applicationVersion, int retryLimit, bool relaxed)
      : base(retryLimit)
    {
      this.applicationVersion = applicationVersion;
      this.relaxed = relaxed;
    }

    public override bool Check(object parameter)
    {
      var success = false;
      if (parameter is ApplicationVersion)
      {
        if (!relaxed)
        {
          if (!applicationVersion.GreaterThan((ApplicationVersion) parameter))
            throw new ApplicationVersionMismatchException(applicationVersion, (ApplicationVersion) parameter);
        }

        Retries = 0;
        success = true;
      }
      else if (parameter is TimeoutObject)
      {
        // Post-increment: with RetryLimit 3, the first three consecutive timeouts see Retries 0, 1
        // and 2 and return false; the fourth throws.
        if (Retries++ >= RetryLimit)
          throw new CommunicationFailureException(string.Format("Retries exceeded: {0} allowed.", RetryLimit));
      }
      return success;
    }
  }
}
