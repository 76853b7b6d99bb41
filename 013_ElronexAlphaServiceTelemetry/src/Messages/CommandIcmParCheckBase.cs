/*
 * Base for the par check commands, adding an optional ParentNode Guid without a ProtoMember.
 */
using System;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    public abstract class CommandIcmParCheckBase
    {
        public Guid? ParentNode { get; set; }
    }
}
