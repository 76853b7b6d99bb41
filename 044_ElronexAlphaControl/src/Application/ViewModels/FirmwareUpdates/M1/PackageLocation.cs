/*
 * Says whether an M1 firmware package comes from a local or remote source.
 */
namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    public enum PackageLocation
    {
        Local,
        Remote
    }
}
