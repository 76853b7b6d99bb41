/*
 * Keeps team data in step between this node and remote peers over the service bus. Attaching an
 * ITelemetry subscribes to its Teams collection. Added teams are observed; removed teams, or every
 * observed team on Reset, are detached and their ids recorded in Telemetry.RemovedTeamIds. Before
 * a team property changes locally, the change is turned into a CommandTeamChange message and sent.
 * Incoming CommandTeamChange messages are applied to the matching team with the ByDeserialization
 * data source, which the outgoing path does not forward.
 */
using Elronex.AlphaService.Messages.Helper;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using Elronex.ServiceBus;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Elronex.AlphaService.Telemetry.Observer
{
  public class TelemetryTeamsObserver : ObserverBase<INotifyPropertyChanged>
  {
    public TelemetryTeamsObserver(IBackgroundTimer backgroundTimer)
    {
    }

    protected override void SubscribeServiceBus()
    {
      ServiceBus.Subscribe<CommandTeamChange>(HandleCommandTeamChange);
    }

    public override void Attach(INotifyPropertyChanged objectToObserve)
    {
      // Only an ITelemetry passes this check. Teams go through the private overload below, because
      // this check would reject them.
      if (!(objectToObserve is ITelemetry))
        return;

      Telemetry = objectToObserve as ITelemetry;

      base.Attach(Telemetry);

      Telemetry.Teams.CollectionChanged += OnCollectionChanged;
    }

    /// <summary>
    /// ForEach(Attach) picks this overload for ITeam items, since ITeam is the closer parameter
    /// match. Null entries are skipped.
    /// </summary>
    private void Attach(ITeam objectToObserve)
    {
      if (objectToObserve == null)
        return;

      base.Attach(objectToObserve);
    }

    public override void Detach(INotifyPropertyChanged objectToUnregisterFrom)
    {
      if (!(objectToUnregisterFrom is ITelemetry))
        return;

      base.Detach(objectToUnregisterFrom as ITelemetry);

      (objectToUnregisterFrom as ITelemetry).Teams.CollectionChanged -= OnCollectionChanged;

      // Clearing Telemetry makes later collection events skip recording removed ids.
      Telemetry = null;
    }

    private void Detach(ITeam objectToUnregisterFrom)
    {
      if (objectToUnregisterFrom == null)
        return;

      base.Detach(objectToUnregisterFrom);
    }

    protected override void OnPropertyChanged(INotifyPropertyChanged sender, PropertyChangedEventArgs e)
    {
    }

    protected override void OnPropertyChanging(INotifyPropertyChanged sender, PropertyChangingEventArgs e)
    {
      // The base handler runs first. Only senders that are teams are then turned into outgoing
      // messages.
      base.OnPropertyChanging(sender, e);
      if (sender is ITeam)
        OnTeamPropertyChanging(sender as ITeam, e);
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.NewItems != null)
      {
        // Added teams are attached so that their PropertyChanging events reach
        // OnTeamPropertyChanging.
        e.NewItems.OfType<ITeam>().ForEach(Attach);
      }
      if (e.Action == NotifyCollectionChangedAction.Reset)
      {
        // A Reset supplies no old items, so every observed team is treated as removed.
        ObservedObjects.OfType<ITeam>().ForEach(RemoveTeam);
      }
      if (e.OldItems != null && Telemetry != null)
      {
        e.OldItems.OfType<ITeam>().ForEach(RemoveTeam);
      }
    }

    /// <summary>
    /// Adds the id only if it is not already listed, then stops observing the team. With no
    /// telemetry attached, no id is recorded, but the team is still detached.
    /// </summary>
    private void RemoveTeam(ITeam team)
    {
      if (Telemetry != null && !Telemetry.RemovedTeamIds.Contains(team.Id))
        Telemetry.RemovedTeamIds.Add(team.Id);
      Detach(team);
    }

    #region Handle team changes for sender

    /// <summary>
    /// Only change events that carry a data source set to ByProperty are sent. The handlers below
    /// set values with ByDeserialization, and this filter drops that source.
    /// </summary>
    private void OnTeamPropertyChanging(ITeam team, PropertyChangingEventArgs e)
    {
      var teamEventArgs = e as IPropertyChangingWithDataSourceEventArgs;
      if (teamEventArgs == null)
        return;

      if (teamEventArgs.DataSource != TelemetryDataSource.ByProperty)
        return;

      var events = CreateEvents(teamEventArgs);
      if (events.IsEmpty())
        return;

      // The message carries the team's id and its current name, which the receiving handlers use
      // to look the team up.
      var message = CommandTeamChange.Of(team.Id, team.Name, events);
      ServiceBus.Send(message);
    }

    /// <summary>
    /// Maps five property names to one event each, with the old and new values as strings. Any
    /// other property yields an empty list, and the caller then sends nothing.
    /// </summary>
    private IEnumerable<CommandTeamChangeEvent> CreateEvents(IPropertyChangingWithDataSourceEventArgs e)
    {
      var events = new List<CommandTeamChangeEvent>();
      switch (e.PropertyName)
      {
        case "Name":
          events.Add(CommandTeamChangeEvent.AsNameChanged(e.OldValueAsString, e.NewValueAsString));
          break;
        case "Mission":
          events.Add(CommandTeamChangeEvent.AsMissionChanged(e.OldValueAsString, e.NewValueAsString));
          break;
        case "Order":
          events.Add(CommandTeamChangeEvent.AsOrderChanged(e.OldValueAsString, e.NewValueAsString));
          break;
        case "Location":
          events.Add(CommandTeamChangeEvent.AsLocationChanged(e.OldValueAsString, e.NewValueAsString));
          break;
        case "Description":
          events.Add(CommandTeamChangeEvent.AsDescriptionChanged(e.OldValueAsString, e.NewValueAsString));
          break;
      }
      return events;
    }

    #endregion

    #region Handle team changes from remote

    private void HandleCommandTeamChange(IMessageArgs messageArgs, CommandTeamChange command)
    {
      // Events are applied in the order they appear in the message. An unknown type is logged, and
      // the remaining events still run.
      command.events.ForEach(@event =>
                               {
                                 switch (@event.@event)
                                 {
                                   case CommandTeamChangeEventType.TEAM_CHANGE_NAME:
                                     HandleTeamChangeName(command, @event);
                                     break;
                                   case CommandTeamChangeEventType.TEAM_CHANGE_ORDER:
                                     HandleTeamChangeOrder(command, @event);
                                     break;
                                   case CommandTeamChangeEventType.TEAM_CHANGE_MISSION:
                                     HandleTeamChangeMission(command, @event);
                                     break;
                                   case CommandTeamChangeEventType.TEAM_CHANGE_LOCATION:
                                     HandleTeamChangeLocation(command, @event);
                                     break;
                                   case CommandTeamChangeEventType.TEAM_CHANGE_DESCRIPTION:
                                     HandleTeamChangeDescription(command, @event);
                                     break;
                                   default:
                                     Logger.Warn(string.Format("Unhandled team change event received ({0})", @event.@event));
                                     break;
                                 }
                               });
    }

    private void HandleTeamChangeName(CommandTeamChange command, CommandTeamChangeEvent @event)
    {
      // This lookup uses the event's old name rather than command.name. The result must be a
      // concrete Team, otherwise it counts as no match.
      Guid? guid = command.guid.ToNullableGuid();
      // A guid that yields no value shows as "null" in the log lines.
      string strGuid = guid.HasValue ? guid.Value.ToString() : "null";
      var team = Telemetry.FindTeamByIdOrName(guid, @event.old_value_string) as Team;
      if (team == null)
      {
        Logger.Warn("Team event 'change name' ignored -> no matching team found (id: " + strGuid + " / name: " + @event.old_value_string + ")");
        return;
      }
      Logger.Trace("Team event 'change name' for " + strGuid + " [" + @event.old_value_string + " -> " + @event.new_value_string + "]");
      team.SetName(@event.new_value_string, TelemetryDataSource.ByDeserialization);
    }

    private void HandleTeamChangeOrder(CommandTeamChange command, CommandTeamChangeEvent @event)
    {
      Guid? guid = command.guid.ToNullableGuid();
      string strGuid = guid.HasValue ? guid.Value.ToString() : "null";
      // Order, mission, location and description lookups all use the command's id and name.
      var team = Telemetry.FindTeamByIdOrName(guid, command.name) as Team;
      if (team == null)
      {
        Logger.Warn("Team event 'change order' ignored -> no matching team found (id: " + strGuid + " / name: " + command.name + ")");
        return;
      }
      Logger.Trace("Team event 'change order' for " + strGuid + " [" + @event.old_value_string + " -> " + @event.new_value_string + "]");
      // Only the new value is applied; the old value appears just in the log, and the team's
      // current value is not compared with it.
      team.SetOrder(@event.new_value_string, TelemetryDataSource.ByDeserialization);
    }

    private void HandleTeamChangeMission(CommandTeamChange command, CommandTeamChangeEvent @event)
    {
      Guid? guid = command.guid.ToNullableGuid();
      string strGuid = guid.HasValue ? guid.Value.ToString() : "null";
      var team = Telemetry.FindTeamByIdOrName(guid, command.name) as Team;
      if (team == null)
      {
        Logger.Warn("Team event 'change mission' ignored -> no matching team found (id: " + strGuid + " / name: " + command.name + ")");
        return;
      }
      Logger.Trace("Team event 'change mission' for " + strGuid + " [" + @event.old_value_string + " -> " + @event.new_value_string + "]");
      team.SetMission(@event.new_value_string, TelemetryDataSource.ByDeserialization);
    }

    private void HandleTeamChangeLocation(CommandTeamChange command, CommandTeamChangeEvent @event)
    {
      Guid? guid = command.guid.ToNullableGuid();
      string strGuid = guid.HasValue ? guid.Value.ToString() : "null";
      var team = Telemetry.FindTeamByIdOrName(guid, command.name) as Team;
      if (team == null)
      {
        Logger.Warn("Team event 'change location' ignored -> no matching team found (id: " + strGuid + " / name: " + command.name + ")");
        return;
      }
      Logger.Trace("Team event 'change location' for " + strGuid + " [" + @event.old_value_string + " -> " + @event.new_value_string + "]");
      team.SetLocation(@event.new_value_string, TelemetryDataSource.ByDeserialization);
    }

    private void HandleTeamChangeDescription(CommandTeamChange command, CommandTeamChangeEvent @event)
    {
      Guid? guid = command.guid.ToNullableGuid();
      string strGuid = guid.HasValue ? guid.Value.ToString() : "null";
      var team = Telemetry.FindTeamByIdOrName(guid, command.name) as Team;
      if (team == null)
      {
        Logger.Warn("Team event 'change description' ignored -> no matching team found (id: " + strGuid + " / name: " + command.name + ")");
        return;
      }
      Logger.Trace("Team event 'change description' for " + strGuid + " [" + @event.old_value_string + " -> " + @event.new_value_string + "]");
      team.SetDescription(@event.new_value_string, TelemetryDataSource.ByDeserialization);
    }

    #endregion
  }
}
