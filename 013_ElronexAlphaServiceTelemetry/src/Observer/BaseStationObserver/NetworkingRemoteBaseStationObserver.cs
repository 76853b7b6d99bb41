/*
 * Turns the removal of ICMs from an observed base station into remove commands sent over the
 * service bus, and disposes that bus when the observer is torn down.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Telemetry.Observer.BaseStationObserver
{
    public class NetworkingRemoteBaseStationObserver : ConnectedDeviceBaseStationObserverBase<IBaseStation>
    {
        /// <summary>
        /// The bus is disposed and then set to null before the base class runs, so a second Dispose
        /// call skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (ServiceBus != null)
            {
                ServiceBus.Dispose();
                ServiceBus = null;
            }
            base.Dispose(disposing);
        }

        protected override void OnIcmsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Remove actions send anything; Add, Replace, Move and Reset are ignored, and
            // Reset carries no OldItems anyway.
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
                foreach (var icm in e.OldItems.OfType<IIcm>())
                {
                    Logger.Debug(FormatLogText(icm, $"sending message remove icm"));
                    // The ICM is identified by its Guid, serialized as a byte array.
                    ServiceBus.Send(new CommandBaseStationRemoveIcm
                    {
                        icm_guid = icm.Id.ToByteArray()
                    });
                }
        }

        /// <summary>
        /// Formats the arguments first, then hands the text to the two-argument overload, which
        /// adds the ICM prefix.
        /// </summary>
        private string FormatLogText(IIcm icm, string format, params object[] args)
        {
            return FormatLogText(icm, string.Format(format, args));
        }

        private string FormatLogText(IIcm icm, string text)
        {
            return string.Format("Icm [{0}]: {1}", icm, text);
        }
    }
}
