namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;
    using System.Collections.Generic;

    using Lib.FirmwareDownloads;

    using Elronex.AlphaControl.Domain.Models;

    using Tag.MultiIsoInterface;

    /// <summary>
    /// File counts and byte counts are reported separately, so progress can be shown both per file
    /// and per byte.
    /// </summary>
    public class UploadProgressMadeEventArgs : EventArgs
    {
        public uint FilesProcessed { get; set; }
        public uint TotalFileCount { get; set; }

        public uint BytesProcessed { get; set; }
        public uint TotalBytes { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Progress of the programming phase, which is reported apart from the upload.
    /// </summary>
    public class ProgrammingProgressMadeEventArgs : EventArgs
    {
        public int PercentDone { get; set; }
    }

    /// <summary>
    /// FailedDevices starts out as an empty list, so handlers can enumerate it without a null
    /// check.
    /// </summary>
    public class ProgrammingCompleteEventArgs : EventArgs
    {
        public ProgrammingCompleteEventArgs()
        {
            FailedDevices = new List<string>();
        }

        public bool Succeeded { get; set; }

        public string Message { get; set; }
        public Exception Exception { get; set; }

        public List<string> FailedDevices { get; set; }

        /// <summary>
        /// LrrErrors has no initializer and can be null.
        /// </summary>
        public List<LrrUpgradeResponse.LrrErrors> LrrErrors { get; set; }
    }

    /// <summary>
    /// One update run over a set of devices; uploading and programming each raise their own
    /// progress events, and ProgrammingCompleted reports the end result.
    /// </summary>
    public interface IG1FirmwareUpdateService : IDisposable
    {
        event EventHandler<UploadProgressMadeEventArgs> UploadProgressMade;
        event EventHandler<ProgrammingProgressMadeEventArgs> ProgrammingProgressMade;
        event EventHandler<ProgrammingCompleteEventArgs> ProgrammingCompleted;

        IEnumerable<Infrastructure.AlphaService.IBlockableDevice> DevicesBeingProgrammed { get; }
        int NumberOfFirmwaresBeingProgrammed { get; }

        /// <summary>
        /// Time allowed for a device reset during programming.
        /// </summary>
        int ResetTimeout { get; set; }

        /// <summary>
        /// Starts the whole run; the outcome is delivered through ProgrammingCompleted.
        /// </summary>
        void ProgramDevices();
        void Cancel();
    }

    public interface IG1FirmwareServiceFactory
    {
        /// <summary>
        /// Builds an updater that programs every given device with the same package.
        /// </summary>
        IG1FirmwareUpdateService CreateBluetoothFirmwareUpdater(
            IEnumerable<IBluetoothDeviceModel> devices,
            IFirmwarePackage package);
    }
}
