/*
 * Lets the user pick another blockable device in a modal selection dialog. Execute builds the
 * selection view model from the locator, the current device, the device type and the SelectionMade
 * callback, then shows it. When the view model calls back, the dialog is hidden, the chosen device
 * is stored and completion is raised.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class SelectOtherBlockableDeviceRoutine : RoutineBase
    {
        private readonly IEventAggregator _messenger;
        private readonly IBlockableDeviceLocator _locator;
        private readonly BlockableDeviceModel _current;
        private readonly SelectBlockableDeviceViewModel.BlockableDeviceType _deviceType;

        public BlockableDeviceModel SelectedDevice { get; private set; }

        public SelectOtherBlockableDeviceRoutine(IBlockableDeviceLocator locator, IEventAggregator aggregator, BlockableDeviceModel current, SelectBlockableDeviceViewModel.BlockableDeviceType deviceType)
        {
            _messenger = aggregator;
            _locator = locator;
            _current = current;
            _deviceType = deviceType;
        }

        public override void Execute(ActionExecutionContext context)
        {
            var downloader = new SelectBlockableDeviceViewModel(_locator, _current, SelectionMade, _deviceType);
            _messenger.Publish(new ShellModalDialogShowMessage(downloader));
        }

        private void SelectionMade(BlockableDeviceModel device)
        {
            _messenger.Publish(new ShellModalDialogHideMessage());

            SelectedDevice = device;

            // A null device means no choice was made, so it is reported as cancelled and
            // SelectedDevice stays null.
            RaiseCompletedEvent(new ResultCompletionEventArgs { WasCancelled = SelectedDevice == null });
        }
    }
}
