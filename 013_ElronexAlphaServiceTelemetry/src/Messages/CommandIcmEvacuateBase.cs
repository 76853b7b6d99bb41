/*
 * Base for the evacuation commands, adding an optional ParentNode Guid without a ProtoMember.
 */
using System;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    public abstract class CommandIcmEvacuateBase
    {
        public Guid? ParentNode { get; set; }
    }
}
