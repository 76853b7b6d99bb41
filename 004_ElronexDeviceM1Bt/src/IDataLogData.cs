/*
 * One numbered block of raw event log bytes delivered during a download.
 */
namespace Elronex.Device.M1.Bt
{
    public interface IDataLogData
    {
        uint BlockNumber { get; }
        byte[] Data { get; }
    }
}
