/*
 * Class-only attribute whose constructor requires a direction, which the settable IgnoreDirection
 * property holds and can later change.
 */
using System;

namespace Elronex.AlphaService.Messages
{
  [AttributeUsageAttribute( AttributeTargets.Class )]
  public class NetworkIgnoreMessageAttribute : Attribute
  {
    public NetworkIgnoreMessageAttribute( NetworkIgnoreDirection ignoreDirection )
    {
      IgnoreDirection = ignoreDirection;
    }

    public NetworkIgnoreDirection IgnoreDirection { get; set; }
  }
}
