/*
 * Handles service bus commands for local base stations. ICM delete messages are forwarded to the
 * base as AlphaBaseIcmRemove, rename commands update the station name, and remove-ICM commands
 * both notify the base and strip the ICM from the telemetry model. Removing an ICM cascades
 * through teams and sectors, and a team left without devices is deleted entirely.
 */
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Groups;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Messages.Internal;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elronex.AlphaService.Telemetry.Observer.BaseStationObserver
{
    public class NetworkingLocalBaseStationObserver : ConnectedDeviceBaseStationObserverBase<IBaseStation>
    {
        #region register to ServiceBus
        protected override void SubscribeServiceBus()
        {
            base.SubscribeServiceBus();

            ServiceBus.Subscribe<MessageIcmDelete>(HandleMessageIcmDelete)
                .Subscribe<CommandBaseStationRename>(HandleMessageCommandRenameBaseStation)
                .Subscribe<CommandBaseStationRemoveIcm>(HandleMessageCommandBaseStationRemoveIcm);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only forwards to the base class; no extra resources are released here.
            base.Dispose(disposing);
        }

        #region messages from service bus
        private void HandleMessageIcmDelete(IMessageArgs args, MessageIcmDelete message)
        {
            Logger.Info("HandleMessageIcmDelete");
            // Only forwards the VCN to the base; the telemetry model is not changed here.
            ServiceBus.Send(new AlphaBaseIcmRemove()
            {
                vcn = message.Vcn
            });
        }

        private void HandleMessageCommandRenameBaseStation(IMessageArgs args, CommandBaseStationRename message)
        {
            // Every observed station with the matching Id is renamed; no lock is taken here.
            ObservedObjects.Where(baseStation => baseStation.Id == message.Id).ForEach(baseStation => baseStation.Name = message.name);
        }

        private void HandleMessageCommandBaseStationRemoveIcm(IMessageArgs args, CommandBaseStationRemoveIcm message)
        {
            // The first observed station holding an ICM with the given id is chosen; if none does,
            // the command is logged and dropped.
            var affectedBase = ObservedObjects.FirstOrDefault(baseStation => baseStation.Icms.Any(icm => icm.Id == message.IcmId));
            if (affectedBase == null)
            {
                Logger.Info("NetworkingLocalBaseStationObserver::HandleMessageCommandBaseStationRemoveIcm - affectedBase null");
                return;
            }
            var icmToDelete = affectedBase.Icms.FirstOrDefault(icm => icm.Id == message.IcmId);
            if (icmToDelete == null)
            {
                Logger.Info("NetworkingLocalBaseStationObserver::HandleMessageCommandBaseStationRemoveIcm - alphaScout null");
                return;
            }

            var alphaScout = icmToDelete as IAlphaScout;
            // Only ICMs implementing IAlphaScout trigger an AlphaBaseIcmRemove, which is sent
            // before the model changes and outside the lock.
            if (alphaScout != null)
            {
                Logger.Info("NetworkingLocalBaseStationObserver::HandleMessageCommandBaseStationRemoveIcm - send AlphaBaseIcmRemove");
                ServiceBus.Send(new AlphaBaseIcmRemove()
                {
                    vcn = alphaScout.Vcn
                });
            }


            using (Telemetry.WriteLock.Acquire())
            {
                affectedBase.Icms.Remove(icmToDelete);
                // ToList is needed because an emptied team is removed from Telemetry.Teams inside
                // the loop. Each team listing the ICM loses it and gets a fresh update time.
                Telemetry.Teams.Where(team => team.Devices.Contains(icmToDelete.Id)).ToList().ForEach(team =>
                {
                    team.Devices.Remove(icmToDelete.Id);
                    team.Update(DateTime.Now);
                    // A team whose last device was this ICM is removed from every sector listing
                    // it, removed from Teams, recorded in RemovedTeamIds and disposed; e.g. a team
                    // of one ICM disappears completely.
                    if (!team.Devices.Any())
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
                // Sectors can also list the ICM directly, so those references are removed too.
                Telemetry.Sectors.Where(sector => sector.Devices.Contains(icmToDelete.Id)).ToList().ForEach(sector =>
                {
                    sector.Devices.Remove(icmToDelete.Id);
                    sector.Update(DateTime.Now);
                });
            }
        }

        #endregion
    }
}
