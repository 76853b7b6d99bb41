/*
 * Class-only attribute. Unless set otherwise, a marked class gets Specialized handling, buffering
 * allowed, no forwarding and a null message type.
 */
using System;

namespace Elronex.AlphaService.Messages
{
  [AttributeUsageAttribute( AttributeTargets.Class )]
  public sealed class AwsMessageAttribute : Attribute
  {
    public string MessageType { get; set; }
    public AwsMessageHandling MessageHandling { get; set; } = AwsMessageHandling.Specialized;
    public bool IsForwarded { get; set; }
    public bool CanBeBuffered { get; set; } = true;
  }
}
