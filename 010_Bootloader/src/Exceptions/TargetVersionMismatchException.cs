/*
 * Carries the expected and received TargetVersion when TargetCheck finds an incompatible target.
 * Both values are settable properties. The base Exception gets no message text.
 */
using System;
using Bootloader.WireTypes;

namespace Bootloader.Exceptions
{
  public class TargetVersionMismatchException : Exception
  {
    private TargetVersion expectedTargetVersion;
    public TargetVersion ExpectedTargetVersion
    {
      get { return expectedTargetVersion; }
      set { expectedTargetVersion = value; }
    }

    private TargetVersion actualTargetVersion;
    public TargetVersion ActualTargetVersion
    {
      get { return actualTargetVersion; }
      set { actualTargetVersion = value; }
    }
    public TargetVersionMismatchException(TargetVersion expectedTargetVersion, TargetVersion actualTargetVersion)
    {
      ExpectedTargetVersion = expectedTargetVersion;
      ActualTargetVersion = actualTargetVersion;
    }
  }
}
