/*
 * Runs an M1 data-log download as a coroutine step. It implements IResult directly, so it raises
 * Completed itself. Execute builds the download dialog with DownloadCompleted as its callback,
 * starts the download and shows the dialog. The dialog's call to DownloadCompleted hides the
 * dialog, stores its results and completes the routine.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// Downloads an M1 data log through the download dialog, as G1LogDownloadRoutine does for G1; the M1
    /// dialog has no prompt, so the download starts at once.
    /// </summary>
    public class M1LogDownloadRoutine : IResult
    {
        private readonly IBluetoothModuleDeviceService _downloadService;
        private readonly IBluetoothDeviceInfo _device;
        private readonly IEventAggregator _messenger;
        private readonly BottleSize _bottleSize;

        public bool ShowLog { get; private set; }
        /// <summary>
        /// ShowLog stays false and NewRecords null until DownloadCompleted runs; callers read both
        /// after completion.
        /// </summary>
        public IEnumerable<Guid> NewRecords { get; private set; }

        public M1LogDownloadRoutine(IBluetoothModuleDeviceService downloader, IBluetoothDeviceInfo device, IEventAggregator aggregator, BottleSize bottleSize)
        {
            _messenger = aggregator;
            _downloadService = downloader;
            _device = device;
            _bottleSize = bottleSize;
        }

        public void Execute(ActionExecutionContext context)
        {
            var downloader = new M1DatalogDownloadDialogViewModel(_downloadService, DownloadCompleted, _device, _bottleSize);
            downloader.StartDownload();
            _messenger.Publish(new ShellModalDialogShowMessage(downloader));
        }

        public event EventHandler<ResultCompletionEventArgs> Completed;

        protected void DownloadCompleted(bool showLog, IEnumerable<Guid> newRecords)
        {
            _messenger.Publish(new ShellModalDialogHideMessage());

            ShowLog = showLog;
            NewRecords = newRecords;

            if (Completed != null)
                Completed(this, new ResultCompletionEventArgs { WasCancelled = !showLog});
        }
    }
}
