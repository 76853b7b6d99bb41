/*
 * Service bus that also preprocesses queued items. When the current item carries an IcmStatus, it
 * drops every queued IcmStatus reporting the same number, taking vcn_source for relayed statuses
 * and vcn otherwise. Execute returns false on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.AlphaBase.Messages;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Telemetry.Helper
{
    public class TelemetryServiceBus : Elronex.ServiceBus.ServiceBus, IItemPreprocessor
    {
        public TelemetryServiceBus(string nameOfEndpoint, string nameOfMessageQueue)
            : base(nameOfEndpoint, nameOfMessageQueue)
        {
        }

        public bool Execute(IMessageQueueItem currentQueueItem, IList<IMessageQueueItem> queue)
        {

            var icmStatus = currentQueueItem.Message as IcmStatus;

            if (icmStatus == null)
            {
                return false;
            }

            var tempQueue = queue.Where(c => c.Message is IcmStatus).Select(c => new { Item = c, Status = c.Message as IcmStatus });
            // ToList materializes the matches before any removal, so the queue is not changed
            // while the query is still enumerating it.
            var queueItemsOfTheSameIcm = tempQueue.Where(c => GetVcn(c.Status).Equals(GetVcn(icmStatus))).ToList();

            queueItemsOfTheSameIcm.ForEach(i => queue.Remove(i.Item));

            return false;
        }

        private int GetVcn(IcmStatus icmStatus)
        {

            // For relayed statuses, the source number identifies the unit, not the number of the
            // relaying one.
            return icmStatus.is_relayed ? icmStatus.vcn_source : icmStatus.vcn;

        }
    }
}
