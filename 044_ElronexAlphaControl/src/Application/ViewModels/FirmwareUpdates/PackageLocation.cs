/*
 * Says whether a firmware package is local or remote.
 */
namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates
{
    public enum PackageLocation
    {
        Local,

        Remote
    }
}
