/*
 * Identity of the user on a telemetry node, convertible to and from TelemetryStateNodeUser.
 */
using Elronex.AlphaService.Telemetry.Messages;
using System;

namespace Elronex.AlphaService.Telemetry
{
    public interface ITelemetryUser
    {
        #region Properties
        Guid Id { get; set; }
        string UserName { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        #endregion

        #region ProtoBuf
        TelemetryStateNodeUser ToProtoBuf();
        void FromProtoBuf(TelemetryStateNodeUser protoBuf);
        #endregion
    }
}
