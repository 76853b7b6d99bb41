/*
 * A popup context for a pending ICM tile. Open stores the chosen monitoring item, notifies every
 * property and shows the popup, while Close and Dispose clear it. Each read of CurrentIcm looks
 * the item's Id up again in the service's ICM list. DeleteSelectedItem removes that ICM only when
 * CanDeleteSelectedItem allows it, and it closes the popup either way.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups
{
    using Elronex.A2.Core.Telemetry;
    using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
    using Elronex.AlphaService.Telemetry.Devices;
    using Elronex.AlphaService.Telemetry.Devices.Handhelds;
    using System.Linq;
    using Elronex.AlphaService.Telemetry.Messages;
    using Elronex.Library;

    public class TelemetryIcmPendingContextViewModel : TelemetryContextViewModelBase
    {
        private IEditShell _editShell;

        public TelemetryIcmPendingContextViewModel(IEditShell editShell, IServiceLocator serviceLocator, ITelemetryService telemetryService) : base(serviceLocator, telemetryService)
        {
            _editShell = editShell;
        }

        public ITelemetryMonitoringItemViewModel Icm { get; set; }

        private IIcm CurrentIcm
        {
            get
            {
                // This returns null when Icm is unset or when no ICM in the service has a matching
                // Id, so an item that has already been removed cannot be deleted.
                return Icm != null
                           ? _telemetryService.Icms.FirstOrDefault(icm => icm.Id == Icm.Id)
                           : null;
            }
        }

        private bool IsEditing => _editShell != null && _editShell.EditViewModel != null;

        public void Open(ITelemetryMonitoringItemViewModel icm)
        {
            Icm = icm;
            // An empty property name signals that all properties changed, so bindings such as
            // CanDeleteSelectedItem are evaluated again for the new item.
            NotifyOfPropertyChange(string.Empty);

            IsOpen = true;
        }

        public override void Close()
        {
            base.Close();

            // With Icm null, CurrentIcm is null and CanDeleteSelectedItem returns false until the
            // next Open.
            Icm = null;
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            _editShell = null;

            base.Dispose(disposing, disposed);

            Icm = null;
        }

        public bool CanDeleteSelectedItem
        {
            get
            {
                // Allow deletion only in the live mode where no telemetry replay is running.
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }

                // Do not allow deletion of an ICM that is being edited.
                if (IsEditing)
                {
                    return false;
                }

                if (CurrentIcm is IAlphaScout alphaScout)
                {
                    // Allow deletion unless the ICM is logged on and online.
                    return alphaScout.LogonState != TelemetryStateIcmLogonState.COMPLETED || alphaScout.State != TelemetryStateIcmState.CONNECTED;
                }

                if (CurrentIcm is IVirtualIcm)
                {
                    return true;
                }

                // This covers any other ICM type and a null CurrentIcm.
                return false;
            }
        }

        public void DeleteSelectedItem()
        {
            if (CanDeleteSelectedItem)
            {
                // CurrentIcm does a fresh lookup on every read, so its result is checked for null
                // again before removal.
                var item = CurrentIcm;
                if (item != null)
                {
                    _telemetryService.RemoveIcm(item);
                }
            }

            Close();
        }
    }
}
