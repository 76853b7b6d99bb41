/*
 * Turns service-bus messages from a base station, and property changes on the base stations it
 * observes, into notifications, handheld (icm) records and team or sector membership.
 * SubscribeServiceBus registers one handler per message type, and most handlers act on every
 * observed base station. Property changes go through OnPropertyChanged to handlers that add or
 * remove USB-lost, power-lost and low-battery notifications, with the power supply choosing which
 * of the last two applies. A payload for an unknown vcn creates a new handheld, logs it on and
 * flags the message to be re-enqueued at the head. Removing a handheld from Icms logs it off and
 * disposes it through the collection-changed override.
 */
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using NLog;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Elronex.AlphaService.Telemetry.Observer.BaseStationObserver
{
	public class ConnectedDeviceAlphaBaseObserver : ConnectedDeviceBaseStationObserverBase<IAlphaBase>
	{
		/// <summary>
		/// On battery supply, a Power value below 25 raises BatteryLow and 25 or more clears it, so
		/// a value of 24 raises it and 25 removes it.
		/// </summary>
		private const int _minBatteryPowerLevelBeforeNotificationIsRaised = 25;

		/// <summary>
		/// These strings are compared with PropertyChangedEventArgs.PropertyName, so they must
		/// match the names the base station raises exactly; a name that matches none of them falls
		/// into the default branch and is ignored.
		/// </summary>
		private const string LogonStateProperty = "LogonState";
		private const string StateProperty = "State";
		private const string IsPowerLostProperty = "IsPowerLost";
		private const string PowerProperty = "Power";
		private const string PowerSupplyProperty = "PowerSupply";

		public static int MinBatteryPowerLevelBeforeNotificationIsRaised { get { return _minBatteryPowerLevelBeforeNotificationIsRaised; } }

		protected override void OnPropertyChanged(IAlphaBase sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case LogonStateProperty:
					OnLogonStateChanged(sender);
					break;

				case IsPowerLostProperty:
					OnIsPowerLostChanged(sender);
					break;

				case PowerProperty:
					OnPowerChanged(sender);
					break;

				case PowerSupplyProperty:
					OnPowerSupplyChanged(sender);
					break;

				case StateProperty:
					OnStateChanged(sender);
					break;

				default:
					break;
			}
		}

		protected override void SubscribeServiceBus()
		{
			var listeningEndpointName = GetListeningEndpointName();

			// Every handler is bound to the same listening endpoint; the chain works because each
			// Subscribe call returns an object that accepts the next Subscribe.
			ServiceBus
				.Subscribe<AlphaBaseBaseInformation>(listeningEndpointName, HandleMessageAlphaBaseBaseInformation)
				.Subscribe<AlphaBaseBatteryPower>(listeningEndpointName, HandleMessageAlphaBaseBatteryPower)
				.Subscribe<AlphaBaseTypeOfDevice>(listeningEndpointName, HandleMessageAlphaBaseTypeOfDevice)
				.Subscribe<AlphaBaseIcmRemove>(listeningEndpointName, HandleMessageAlphaBaseIcmRemove)
				.Subscribe<AlphaBaseRadiomoduleNotPowered>(listeningEndpointName, HandleMessageAlphaBaseRadiomoduleNotPowered)
				.Subscribe<AlphaBaseSystemOverload>(listeningEndpointName, HandleMessageAlphaBaseSystemOverload)
				.Subscribe<AlphaBaseIcmGoodSignal>(listeningEndpointName, HandleMessageAlphaBaseIcmGoodSignal)
				.Subscribe<AlphaBaseIcmLostSignal>(listeningEndpointName, HandleMessageAlphaBaseIcmLostSignal)
				.Subscribe<AlphaBaseIcmNew>(listeningEndpointName, HandleMessageAlphaBaseIcmNew)
				.Subscribe<IAlphaBasePayloadMessage>(listeningEndpointName, HandleMessagePayload);
		}

		/// <summary>
		/// The base handling runs first. Only a Remove action is handled here, so Replace or Reset
		/// leaves old items untouched; a removed item that is both an IAlphaScout and an IIcm is
		/// logged off before it is disposed.
		/// </summary>
		protected override void OnIcmsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			base.OnIcmsCollectionChanged(sender, e);

			if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
			{
				e.OldItems.OfType<IAlphaScout>().ForEach(item => item.Logoff());
				e.OldItems.OfType<IIcm>().ForEach(item => item.Dispose());
			}
		}

		/// <summary>
		/// Any state other than BASE_LINK_LOST_USB removes the UsbConnectionLost notification, so a
		/// link that recovers clears it on the next state change.
		/// </summary>
		private void OnStateChanged(IAlphaBase device)
		{
			if (device.State == TelemetryStateBaseStationState.BASE_LINK_LOST_USB)
			{
				AddNotification(device, BaseStationNotificationType.UsbConnectionLost);
				Logger.Debug(FormatLogText(device, "Lost USB connection recognized"));
			}
			else
			{
				RemoveNotification(device, BaseStationNotificationType.UsbConnectionLost);
			}
		}

		/// <summary>
		/// Only NotLoggedOn triggers the settings request; LogonCompleted is set later by
		/// HandleMessageAlphaBaseBaseInformation when base information arrives.
		/// </summary>
		private void OnLogonStateChanged(IAlphaBase device)
		{
			if (device.LogonState == AlphaBaseLogonState.NotLoggedOn)
			{
				ServiceBus.Send(new AlphaBaseRequestBaseboardSettings());
			}
		}

		private void OnIsPowerLostChanged(IAlphaBase device)
		{
			// Power-lost alerts apply only off battery supply; on battery, changes to
			// IsPowerLost are ignored.
			if (device.PowerSupply == AlphaBasePowerSupply.Battery)
			{
				return;
			}

			if (device.IsPowerLost)
			{
				AddNotification(device, BaseStationNotificationType.PowerLost);
				Logger.Debug(FormatLogText(device, "Power lost recognized"));
			}
			else
			{
				RemoveNotification(device, BaseStationNotificationType.PowerLost);
			}
		}

		/// <summary>
		/// This mirrors OnIsPowerLostChanged: battery level only matters on battery supply, so on
		/// any other supply a change to Power is ignored.
		/// </summary>
		private void OnPowerChanged(IAlphaBase device)
		{
			if (device.PowerSupply != AlphaBasePowerSupply.Battery)
			{
				return;
			}

			if (device.Power < MinBatteryPowerLevelBeforeNotificationIsRaised)
			{
				AddNotification(device, BaseStationNotificationType.BatteryLow);
				Logger.Debug(FormatLogText(device, "Low battery recognized"));
			}
			else
			{
				RemoveNotification(device, BaseStationNotificationType.BatteryLow);
			}
		}

		/// <summary>
		/// A change of supply clears the notification that belongs to the other mode and re-checks
		/// the current one. For example, moving from mains with PowerLost set to battery removes
		/// PowerLost and then compares Power with 25.
		/// </summary>
		private void OnPowerSupplyChanged(IAlphaBase device)
		{
			if (device.PowerSupply == AlphaBasePowerSupply.Battery)
			{
				RemoveNotification(device, BaseStationNotificationType.PowerLost);
				OnPowerChanged(device);
			}
			else
			{
				RemoveNotification(device, BaseStationNotificationType.BatteryLow);
				OnIsPowerLostChanged(device);
			}
		}

		/// <summary>
		/// Removes the scout with the message's vcn from each base station, then, under the
		/// telemetry write lock, removes its Id from every team and sector. A team left with no
		/// devices is removed, disposed and deleted from the team list of any sector that holds it.
		/// </summary>
		protected virtual void HandleMessageAlphaBaseIcmRemove(IMessageArgs arguments, AlphaBaseIcmRemove message)
		{
			ObservedObjects.ForEach(item => item.IsPowerLost = false);
			ObservedObjects.ForEach(baseStation =>
			{
				// Matching is by vcn only; if no scout has that vcn, this base station is skipped
				// and nothing else changes for it.
				var currentIcm = baseStation.Icms.ToSyncEnumerable().OfType<IAlphaScout>().FirstOrDefault(icm => icm.Vcn == message.vcn);

				if (currentIcm != null)
				{
					baseStation.Icms.Remove(currentIcm);

					using (Telemetry.WriteLock.Acquire())
					{
						var removedTeams = new List<ITeam>();

						// ToList takes a copy first, so removing a team from Telemetry.Teams
						// inside the loop does not change the sequence being enumerated.
						Telemetry.Teams.Where(team => team.Devices.Contains(currentIcm.Id))
							.ToList()
							.ForEach(team =>
							{
								team.Devices.Remove(currentIcm.Id);

								if (!team.Devices.Any())
								{
									Telemetry.Teams.Remove(team);
									removedTeams.Add(team);
									team.Dispose();
								}
							});

						Telemetry.Sectors.Where(sector => sector.Devices.Contains(currentIcm.Id))
							.ForEach(sector => sector.Devices.Remove(currentIcm.Id));

						if (removedTeams.Any())
						{
							// For example, if team 7 became empty, a sector with teams {3, 7} is
							// left with {3}, while sectors without team 7 are not touched.
							Telemetry.Sectors.Where(sector => sector.Teams.Intersect(removedTeams.Select(team => team.Id)).Any())
								.ForEach(sector =>
								{
									sector.Teams.Intersect(removedTeams.Select(team => team.Id))
										.ToList()
										.ForEach(team => sector.Teams.Remove(team));
								});
						}
					}
				}
			});
		}

		/// <summary>
		/// Returns New without assigning thisIcm, so the caller's variable keeps its earlier value.
		/// Otherwise it sets thisIcm to the first matching scout and returns Zero only for an
		/// IcmStatus whose scout still has SerialNumber 0.
		/// </summary>
		private IcmState MessageForExistingIcm(IAlphaBase baseStation, IAlphaBasePayloadMessage message, ref IAlphaScout thisIcm)
		{
			// A relayed message names its handheld in vcn_source, any other in its own vcn.
			int vcn = message.is_relayed ? message.vcn_source : message.vcn;

			// The local predicate captures vcn, so the Any check and the First lookup below use
			// the same key.
			bool myPred(IAlphaScout icm) => icm.Vcn == vcn;

			var ExistingIcm = baseStation.Icms.ToSyncEnumerable().OfType<IAlphaScout>().Any(myPred);
			if (!ExistingIcm)
			{
				return IcmState.New;
			}

			thisIcm = baseStation.Icms.ToSyncEnumerable().OfType<IAlphaScout>().First(myPred);

			//initial Icm data might be zero, if requested directly after power-on
			if (message is IcmStatus)
			{
				if (thisIcm.SerialNumber != 0)
					return IcmState.Ok;
				else
					return IcmState.Zero;
			}
			else
			{
				return IcmState.Ok;
			}
		}

		/// <summary>
		/// Writes its diagnostics at Fatal level only when logIt is true; with false, it only
		/// counts the observed objects and walks the lists without logging.
		/// </summary>
		private void HandleMessagePayloadLogging(IAlphaBasePayloadMessage message, bool logIt)
		{
			try
			{
				var observedObjectsCount = ObservedObjects.Count();

				// The log line reads message.vcn, so a null message throws; the catch keeps
				// logging from stopping message handling.
				if (logIt)
					Logger.Fatal("HandleMessagePayload:" + message.vcn + ":" + message?.GetType() + "; ObservedObjects.Count=" + observedObjectsCount);

				if (message is IcmStatus)
				{
					ObservedObjects.ForEach(baseStation =>
					{
						if (logIt)
							Logger.Fatal("baseStation.Id:" + baseStation.Id + " has icms:Count=" + baseStation.Icms.ToSyncEnumerable().OfType<IAlphaScout>().Count());
					});

					ObservedObjects.ForEach(baseStation =>
					{
						baseStation.Icms
							.ToSyncEnumerable()
							.OfType<IAlphaScout>()
							.ForEach(icm =>
							{
								if (logIt)
									Logger.Fatal("baseStation.Icms.ForEach:" + icm.Vcn + ":" + icm);
							});
					});
				}
			}
			catch (System.Exception)
			{
				Logger.Fatal("HandleMessagePayload:Exception");
			}
		}

		/// <summary>
		/// Each base station is checked on its own. Ok and Zero leave it unchanged, and an unknown
		/// vcn adds a new scout to that base station and logs it on.
		/// </summary>
		protected virtual void HandleMessagePayload(IMessageArgs arguments, IAlphaBasePayloadMessage message)
		{
			// Passed by ref to MessageForExistingIcm, so a match found for one base station can
			// stay in this variable while later base stations are checked.
			IAlphaScout newIcm = null;

			//received initial packet - so reset the power lost flag
			ObservedObjects.ForEach(item => item.IsPowerLost = false);

			HandleMessagePayloadLogging(message, false);

			ObservedObjects.ForEach(baseStation =>
			{
				IcmState icmState = MessageForExistingIcm(baseStation, message, ref newIcm);

				switch (icmState)
				{
					case IcmState.Ok:
						// The return leaves only the lambda for this base station; ForEach goes on
						// with the next one.
						return;

					case IcmState.Zero:
						Logger.Warn("================");
						Logger.Warn("      !!! Zero Icm !!!");
						Logger.Warn("================");
						return;

					default:
						// The log prints the vcn the handheld was matched by: vcn_source for a
						// relayed message, otherwise the direct vcn.
						Logger.Warn(FormatLogText(baseStation, "message payload for unknown icm received: vcn={0} [payload: {1}]", message.is_relayed ? message.vcn_source : message.vcn, message.GetType().Name));

						//create a new Icm
						if (message.is_relayed)
						{
							// A relayed message creates the scout with vcn_source, which is the
							// same key MessageForExistingIcm uses for the lookup, so the
							// re-enqueued message matches it next time.
							newIcm =
							new AlphaScout()
							{
								Vcn = message.vcn_source
							};
						}
						else
						{
							newIcm =
							new AlphaScout()
							{
								Vcn = message.vcn
							};
						}

						Logger.Info("created new icm:" + newIcm);

						baseStation.Icms.Add(newIcm);

						//repeat this message, because the subscribers of this message are not complete
						//so make sure that logon request will be received by right method
						var msgHandling = arguments as IMessageHandling;
						// If the arguments do not implement IMessageHandling, no re-enqueue flags
						// are set.
						if (msgHandling != null)
						{
							msgHandling.ReEnqueueAt = ReEnqueueAt.Head;
							msgHandling.SkipCurrentSubscriber = true;
						}

						Logger.Info("call Logon for HandleMessagePayload: new icm=" + newIcm);

						newIcm.Logon();
						break;
				}
			});
		}

		/// <summary>
		/// Unlike the payload path, an icm-new for a vcn that already exists only logs a warning
		/// and creates nothing.
		/// </summary>
		protected virtual void HandleMessageAlphaBaseIcmNew(IMessageArgs arguments, AlphaBaseIcmNew message)
		{
			ObservedObjects.ForEach(item => item.IsPowerLost = false);
			ObservedObjects.ForEach(baseStation =>
			{
				if (baseStation.Icms.ToSyncEnumerable().OfType<IAlphaScout>().Any(icm => icm.Vcn == message.vcn))
				{
					Logger.Warn(FormatLogText(baseStation, "message icm new for existing icm received: vcn={0}", message.vcn));
				}
				else
				{
					Logger.Debug(FormatLogText(baseStation, "receiving message icm new"));

					var newIcm =
						new AlphaScout()
						{
							Vcn = message.vcn
						};

					baseStation.Icms.Add(newIcm);

					Logger.Info("call Logon for new icm:" + newIcm);

					newIcm.Logon();
				}
			});
		}

		/// <summary>
		/// A lost-signal message for a vcn that no base station knows sends an AlphaBaseIcmRemove
		/// for that vcn.
		/// </summary>
		protected virtual void HandleMessageAlphaBaseIcmLostSignal(IMessageArgs arguments, AlphaBaseIcmLostSignal message)
		{
			ObservedObjects.ForEach(item => item.IsPowerLost = false);
			ObservedObjects.ForEach(baseStation =>
			{
				if (baseStation.Icms.ToSyncEnumerable().OfType<IAlphaScout>().Any(icm => icm.Vcn == message.vcn))
				{
					Logger.Debug(FormatLogText(baseStation, "receiving 'L' message for existing icm received: vcn={0}", message.vcn));
				}
				else
				{
					Logger.Fatal(FormatLogText(baseStation, "receiving 'L' message for NOT existing icm received: vcn={0} => send 'R' message to AlphaBase!", message.vcn));
					ServiceBus.Send(new AlphaBaseIcmRemove() { vcn = message.vcn }); //tell, that we do not know about him/her
				}
			});
		}

		protected virtual void HandleMessageAlphaBaseIcmGoodSignal(IMessageArgs arguments, AlphaBaseIcmGoodSignal message)
		{
			ObservedObjects.ForEach(item => item.IsPowerLost = false);
		}

		/// <summary>
		/// A system overload clears IsPowerLost, which through OnIsPowerLostChanged removes any
		/// PowerLost notification while not on battery.
		/// </summary>
		private void HandleMessageAlphaBaseSystemOverload(IMessageArgs arguments, AlphaBaseSystemOverload message)
		{
			ObservedObjects.ForEach(baseStation =>
			{
				Logger.Debug(FormatLogText(baseStation, "receiving message system overload"));
				baseStation.IsPowerLost = false;
			});
		}

		private void HandleMessageAlphaBaseBatteryPower(IMessageArgs arguments, AlphaBaseBatteryPower message)
		{
			ObservedObjects.ForEach(baseStation =>
			{
				Logger.Debug(FormatLogText(baseStation, "receiving message battery power: {0}", message.power));
				// The value is narrowed to byte; the low-battery check in OnPowerChanged then
				// compares this byte with the threshold.
				baseStation.Power = (byte)message.power;
			});
		}

		private void HandleMessageAlphaBaseTypeOfDevice(IMessageArgs arguments, AlphaBaseTypeOfDevice message)
		{
			ObservedObjects.ForEach(baseStation =>
			{
				Logger.Debug(FormatLogText(baseStation, "receiving message type of device: {0}", message.type_id));
				// The type id is narrowed to byte in the same way before it is stored.
				baseStation.DeviceTypeId = (byte)message.type_id;
			});
		}

		private void HandleMessageAlphaBaseRadiomoduleNotPowered(IMessageArgs arguments, AlphaBaseRadiomoduleNotPowered message)
		{
			ObservedObjects.ForEach(baseStation =>
			{
				Logger.Debug(FormatLogText(baseStation, "receiving message radiomodule not powered"));
				// Of the handlers in this class, only this one copies the flag from the message,
				// so it is the only one that can set IsPowerLost to true.
				baseStation.IsPowerLost = message.power_lost;
			});
		}

		private void HandleMessageAlphaBaseBaseInformation(IMessageArgs arguments, AlphaBaseBaseInformation message)
		{
			ObservedObjects.ForEach(baseStation =>
			{
				Logger.Debug(FormatLogText(baseStation, "receiving message base information"));
				// Firmware and serial are stored before LogonState is set, so anything reacting to
				// LogonCompleted already sees both values.
				baseStation.FirmwareVersion = message.Firmware;
				baseStation.SerialNumber = message.serial_id;

				//if everything is set up, the observer receives a complete base information
				baseStation.LogonState = AlphaBaseLogonState.LogonCompleted;
			});
		}

		/// <summary>
		/// The result of MessageForExistingIcm: Ok for a known handheld, Zero for an IcmStatus
		/// whose handheld still has serial 0, New for an unknown vcn.
		/// </summary>
		private enum IcmState
		{
			Ok = 0,
			Zero = 1,
			New = 2,
		}
	}
}
