/*
 * Event log size reported before any log blocks are downloaded.
 */
namespace Elronex.Device.M1.Bt
{
    public interface IDataLogInfo
    {
        uint Size { get; }
    }
}
