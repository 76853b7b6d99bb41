/*
 * Runs the G1 data-log download dialog as a Caliburn.Micro result, implementing IResult directly
 * rather than through RoutineBase. Execute creates the dialog view model with DownloadCompleted as
 * its callback, asks it to prompt for the download and shows it modally. When the callback fires,
 * the dialog is hidden, the outcome is stored in ShowLog and NewRecords, and Completed is raised.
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
    public class G1LogDownloadRoutine : IResult
    {
        private readonly IBluetoothModuleDeviceService _downloadService;
        private readonly IBluetoothDeviceInfo _device;
        private readonly IEventAggregator _messenger;
        private readonly BottleSize _bottleSize;

        /// <summary>
        /// Filled only once DownloadCompleted has run.
        /// </summary>
        public bool ShowLog { get; private set; }
        public IEnumerable<Guid> NewRecords { get; private set; }

        public G1LogDownloadRoutine(IBluetoothModuleDeviceService downloader, IBluetoothDeviceInfo device, IEventAggregator aggregator, BottleSize bottleSize)
        {
            _messenger = aggregator;
            _downloadService = downloader;
            _device = device;
            _bottleSize = bottleSize;
        }

        public void Execute(ActionExecutionContext context)
        {
            var downloader = new G1DatalogDownloadDialogViewModel(_downloadService, DownloadCompleted, _device, _bottleSize);
            downloader.PromptForDownload();
            _messenger.Publish(new ShellModalDialogShowMessage(downloader));
        }

        /// <summary>
        /// Returns LoadAndHandle here; derived routines can override it.
        /// </summary>
        protected virtual DownloadModes ExecuteParm()
        {
            return DownloadModes.LoadAndHandle;
        }

        public event EventHandler<ResultCompletionEventArgs> Completed;

        protected void DownloadCompleted(bool showLog, IEnumerable<Guid> newRecords)
        {
            _messenger.Publish(new ShellModalDialogHideMessage());

            ShowLog = showLog;
            NewRecords = newRecords;

            // WasCancelled mirrors showLog. A download that produced records but passed showLog
            // false still reports as cancelled, so callers should read NewRecords on their own.
            if (Completed != null)
                Completed(this, new ResultCompletionEventArgs { WasCancelled = !showLog});
        }
    }
}
