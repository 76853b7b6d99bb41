/*
 * Outcome codes for running a database command, with fixed numeric values 0 to 2.
 */
namespace Elronex.Database.Installer
{
    public enum ExecuteCommandResult
    {
        Ok = 0,
        Error = 1,
        CannotInsertExistingKeyTryUpdating = 2,
    }
}
