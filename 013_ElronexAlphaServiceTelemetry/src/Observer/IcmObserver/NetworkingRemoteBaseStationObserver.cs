/*
 * Watches remote base stations and reports ICMs dropped from their collections. Each IIcm in a
 * Remove change is sent as a CommandBaseStationRemoveIcm carrying its Id as bytes.
 * NetworkingLocalBaseStationObserver subscribes to that same command type.
 */
using System.Collections.Specialized;
using System.Linq;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Observer.BaseStationObserver;

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    public class NetworkingRemoteBaseStationObserver : ConnectedDeviceBaseStationObserverBase<IBaseStation>
    {
        #region deconstruction

        protected override void Dispose(bool disposing)
        {
            // The bus is disposed and set to null before the base class tears down, and the null
            // check keeps a repeated Dispose from disposing it twice.
            if (ServiceBus != null)
            {
                ServiceBus.Dispose();
                ServiceBus = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region business logic

        protected override void OnIcmsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Remove actions with OldItems are handled; Add, Replace, Move and Reset changes
            // send nothing.
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                // OfType skips any removed entries that are not IIcm.
                foreach (var icm in e.OldItems.OfType<IIcm>())
                {
                    Logger.Debug(FormatLogText(icm, "sending message evacuation reset"));
                    ServiceBus.Send(new CommandBaseStationRemoveIcm { icm_guid = icm.Id.ToByteArray() });
                }
            }
        }

        private string FormatLogText(IIcm icm, string format, params object[] args)
        {
            // Fills the format placeholders with args first, then hands the finished text to the
            // two-argument overload.
            return FormatLogText(icm, string.Format(format, args));
        }

        private string FormatLogText(IIcm icm, string text)
        {
            // For example, an ICM whose ToString yields "A" and text "x" produce "Icm [A]: x".
            return string.Format("Icm [{0}]: {1}", icm, text);
        }

        #endregion
    }
}
