/*
 * Contract for turning an S0 record string into a manifest record.
 */
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;

namespace Elronex.AlphaService.M1.Bt
{
    public interface IManifestRecordS0
    {
        ISP.ManifestRecord GetManifestFromS0(string s0Record);
    }
}
