/*
 * Direction of an M1 update. Undefined is first, so it is the zero default.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public enum UpdateDirections
    {
        Undefined,
        Upgrade,
        Downgrade
    }
}
