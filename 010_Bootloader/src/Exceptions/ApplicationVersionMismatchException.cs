/*
 * Carries the expected and received ApplicationVersion when a strict version check fails.
 * ApplicationVersionCheck passes its configured version as expected and the reply as actual. No
 * message text reaches the base Exception.
 */
using System;
using Bootloader.WireTypes;

namespace Bootloader.Exceptions
{
  public class ApplicationVersionMismatchException : Exception
  {
    private ApplicationVersion expectedApplicationVersion;
    public ApplicationVersion ExpectedApplicationVersion
    {
      get { return expectedApplicationVersion; }
      set { expectedApplicationVersion = value; }
    }

    private ApplicationVersion actualApplicationVersion;
    public ApplicationVersion ActualApplicationVersion
    {
      get { return actualApplicationVersion; }
      set { actualApplicationVersion = value; }
    }

    public ApplicationVersionMismatchException(ApplicationVersion expectedApplicationVersion,
      ApplicationVersion actualApplicationVersion)
    {
      ExpectedApplicationVersion = expectedApplicationVersion;
      ActualApplicationVersion = actualApplicationVersion;
    }
  }
}
