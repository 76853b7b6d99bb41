/*
 * The two subclasses differ only in the default package id they give FirmwarePackageId; server and
 * storage settings come from FirmwareUpdateBaseSettings.
 */
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Domain.Settings
{
    public class M1FirmwareUpdateSettings : FirmwareUpdateBaseSettings
    {
        [Setting(DefaultValue = "M1Firmwares")]
        public override string FirmwarePackageId { get; set; }
    }

    public class G1FirmwareUpdateSettings : FirmwareUpdateBaseSettings
    {
        [Setting(DefaultValue = "G1Firmwares")]
        public override string FirmwarePackageId { get; set; }
    }
}
