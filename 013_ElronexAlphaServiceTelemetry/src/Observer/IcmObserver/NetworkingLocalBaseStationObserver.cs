/*
 * Keeps locally observed base stations in step with service-bus commands. ICM delete messages
 * become AlphaBaseIcmRemove sends, and rename commands update the name of matching base stations.
 * A remove-ICM command takes an ICM out of its base station, its teams and its sectors under the
 * telemetry write lock. Teams left with no ICMs are dropped from their sectors, removed, recorded
 * as removed and disposed.
 */
using System;
using System.Linq;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Messages.Internal;
using Elronex.AlphaService.Telemetry.Observer.BaseStationObserver;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    public class NetworkingLocalBaseStationObserver : ConnectedDeviceBaseStationObserverBase<IBaseStation>
    {
        #region deconstruction

        protected override void SubscribeServiceBus()
        {
            // The base subscriptions are set up first, and the three handlers below are then added
            // on the same bus.
            base.SubscribeServiceBus();

            // Subscribe returns the bus, which lets the three subscriptions be chained.
            ServiceBus
                .Subscribe<MessageIcmDelete>(HandleMessageIcmDelete)
                .Subscribe<CommandBaseStationRename>(HandleMessageCommandRenameBaseStation)
                .Subscribe<CommandBaseStationRemoveIcm>(HandleMessageCommandBaseStationRemoveIcm);
        }

        /// <summary>
        /// Adds nothing of its own; teardown is left wholly to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

        #region handler

        private void HandleMessageIcmDelete(IMessageArgs args, MessageIcmDelete message)
        {
            Logger.Info("HandleMessageIcmDelete");
            // Only the VCN from the delete message is passed on; no observed state is changed
            // here.
            ServiceBus.Send(new AlphaBaseIcmRemove { vcn = message.Vcn });
        }

        private void HandleMessageCommandRenameBaseStation(IMessageArgs args, CommandBaseStationRename message)
        {
            // Every observed base station whose Id matches gets the new name, so duplicates with
            // the same Id are all renamed.
            ObservedObjects.Where(baseStation => baseStation.Id == message.Id).ForEach(baseStation => { baseStation.Name = message.name; });
        }

        private void HandleMessageCommandBaseStationRemoveIcm(IMessageArgs args, CommandBaseStationRemoveIcm message)
        {
            // Searches observed base stations for the first one whose Icms holds an ICM with the
            // requested Id. If none does, the command is logged and ignored.
            var affectedBase = ObservedObjects.FirstOrDefault(baseStation => baseStation.Icms.Any(icm => icm.Id == message.IcmId));
            if (affectedBase == null)
            {
                Logger.Info("NetworkingLocalBaseStationObserver::HandleMessageCommandBaseStationRemoveIcm - affectedBase null");
                return;
            }

            // Looks the ICM up again within the found base so the object itself can be removed
            // from that collection.
            var icmToDelete = affectedBase.Icms.FirstOrDefault(icm => icm.Id == message.IcmId);
            if (icmToDelete == null)
            {
                Logger.Info("NetworkingLocalBaseStationObserver::HandleMessageCommandBaseStationRemoveIcm - alphaScout null");
                return;
            }

            // a) send remove message to scout
            var alphaScout = icmToDelete as IAlphaScout;
            // Only ICMs that are alpha scouts get a remote remove message, addressed by their VCN.
            // Other ICM kinds are just removed from local state below.
            if (alphaScout != null)
            {
                Logger.Info("NetworkingLocalBaseStationObserver::HandleMessageCommandBaseStationRemoveIcm - send AlphaBaseIcmRemove");
                ServiceBus.Send(new AlphaBaseIcmRemove { vcn = alphaScout.Vcn });
            }

            // b) remove icms from teams and from icm list
            using (Telemetry.WriteLock.Acquire())
            {
                // Removing from the base's Icms comes first; teams and sectors hold ICM ids rather
                // than objects and are cleaned by id.
                affectedBase.Icms.Remove(icmToDelete);

                // ToList snapshots the matching teams, so removing a team from Telemetry.Teams
                // inside the loop does not change the sequence being walked.
                Telemetry.Teams.Where(team => team.Icms.Contains(icmToDelete.Id)).ToList().ForEach(team =>
                {
                    team.Icms.Remove(icmToDelete.Id);
                    // Each touched team is stamped with the current local time through Update.
                    team.Update(DateTime.Now);

                    // A team left with no ICMs is unlinked from every sector listing it. It is
                    // then removed, its id is added to RemovedTeamIds, and it is disposed last,
                    // after all lookups by its Id are done.
                    if (team.Icms.Any() == false)
                    {
                        Telemetry.Sectors.Where(sector => sector.Teams.Contains(team.Id)).ToList().ForEach(sector =>
                        {
                            sector.Teams.Remove(team.Id);
                            sector.Update(DateTime.Now);
                        });

                        Telemetry.Teams.Remove(team);
                        Telemetry.RemovedTeamIds.Add(team.Id);
                        team.Dispose();
                    }
                });

                // Sectors also list ICM ids directly, so the deleted ICM's id is removed and each
                // such sector is updated as well.
                Telemetry.Sectors.Where(sector => sector.Icms.Contains(icmToDelete.Id)).ToList().ForEach(sector =>
                {
                    sector.Icms.Remove(icmToDelete.Id);
                    sector.Update(DateTime.Now);
                });
            }
        }

        #endregion
    }
}
