using System;

namespace Elronex.AlphaService.M1.Bt.Tests
{
    /// <summary>
    /// An M1 control-module application image as the firmware job sends it: an S-record file whose S0 record holds
    /// the boot stack's manifest (version 1.2.3, Bluetooth client mode), then one data record.
    /// </summary>
    internal static class M1FirmwareImage
    {
        public static string Srec()
        {
            var g = new RecordBase.ManifestGenerator();
            var manifest = g.BuildManifest(g.BuildSoftwareVersion(1, 2, 3),
                g.BuildCommunicationSettings(64, ISP.ManifestRecord.BaudRates._9600, ISP.ManifestRecord.DataBits._8, ISP.ManifestRecord.StopBits._1, ISP.ManifestRecord.Parity.NONE),
                g.BuildTargetInformation(1, 0, 0, 7, 1), null, null, g.BuildBlueToothSettings("1234", 9),
                ISP.ManifestRecord.CommunicationMode.BT_CLIENT, ISP.ManifestRecord.FileFormat.SREC,
                ISP.ManifestRecord.NetworkFraming.DIRECT_FRAMING, ISP.ManifestRecord.FillPattern.PATTERN_FF);
            return SRecordEncrypter.S0ManifestRecord.Build(manifest) + "S107100001020304DE" + Environment.NewLine + "S9030000FC" + Environment.NewLine;
        }
    }
}
