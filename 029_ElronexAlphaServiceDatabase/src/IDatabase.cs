/*
 * Declares numbered user-state options and a disposable database interface whose single member
 * produces a telemetry database object.
 */
using System;

public enum UserStateOptions
{
    IsDeactivated = 1,
    IsAllowedToChangePassword = 2,
    IsAllowedToLoginWithoutPassword = 3,
    IsChangeOfPasswordRequired = 4,
    IsAllowedToChangeUser = 5,
    IsAdministrator = 6,
    IsA2Controller = 7
};

namespace Elronex.AlphaService.Database
{
    public interface IDatabase : IDisposable
    {
        ITelemetryDB CreateTelemetryDb();
    }
}
