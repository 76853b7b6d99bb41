/*
 * Presents an incident for replay selection, built from either a replay record or a database
 * incident. Both Copy overloads write the fields directly, so loading raises no change
 * notifications, while the public setters notify only on a real change. Length and DisplayLength
 * are worked out from the start and end times on each read.
 */
using Caliburn.Micro;
using System;
using System.Diagnostics;
using Elronex.AlphaControl.Infrastructure.AlphaService.Replay;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Domain.Models
{
    /// <summary>
    /// The debugger shows the raw backing fields, including _endedAt behind EndetAt.
    /// </summary>
    [DebuggerDisplay("ID = {" + nameof(_incidentID) + "}, StartedAt = {" +
                     nameof(_startedAt) + "}, EndedAt = {" + nameof(_endedAt) + "}, Number = {" +
                     nameof(_number) + "}")]
    public class ReplayModel : PropertyChangedBase
    {
        private Guid _incidentID;
        private string _number = string.Empty;
        private DateTime _startedAt;
        private DateTime? _endedAt;
        private string _comment;

        public ReplayModel()
        {
        }

        public ReplayModel(Replay replay)
        {
            Copy(replay);
        }

        public ReplayModel(Incident incident)
        {
            Copy(incident);
        }

        public Guid ID
        {
            get => _incidentID;
            set
            {
                if (_incidentID == value)
                    return;
                _incidentID = value;
                NotifyOfPropertyChange(() => ID);
            }
        }

        public string Number
        {
            get => _number;
            set
            {
                if (_number == value)
                    return;
                _number = value;
                NotifyOfPropertyChange(() => Number);
            }
        }

        public DateTime StartedAt
        {
            get => _startedAt;
            set
            {
                if (_startedAt == value)
                    return;
                _startedAt = value;
                NotifyOfPropertyChange(() => StartedAt);
            }
        }

        public DateTime? EndetAt
        {
            get => _endedAt;
            set
            {
                if (_endedAt == value)
                    return;
                _endedAt = value;
                NotifyOfPropertyChange(() => EndetAt);
            }
        }

        /// <summary>
        /// Null while there is no end time; otherwise the end minus the start.
        /// </summary>
        public TimeSpan? Length =>
            _endedAt == null ? (TimeSpan?) null : _endedAt.Value - _startedAt;

        /// <summary>
        /// Hours include whole days and have no leading zero: 1 day 2 h 5 min becomes "26:05", and
        /// 3 h 5 min becomes "3:05".
        /// </summary>
        public string DisplayLength => Length == null
            ? string.Empty
            : string.Format("{0}:{1:D2}", Length.Value.Days * 24 + Length.Value.Hours,
                Length.Value.Minutes);

        public string Comment => _comment;

        public override string ToString()
        {
            return $"{_incidentID} {_startedAt}";
        }

        /// <summary>
        /// Copies all five values from the replay and replaces any earlier state.
        /// </summary>
        public void Copy(Replay replay)
        {
            _incidentID = replay.ID;
            _number = replay.Number;
            _startedAt = replay.StartedAt;
            _endedAt = replay.EndedAt;
            _comment = replay.Comment;
        }

        /// <summary>
        /// An incident without IncidentData keeps the current Number and gets an empty comment. In
        /// both branches a missing EndedAt falls back to the incident's TimeStamp.
        /// </summary>
        public void Copy(Incident incident)
        {
            _incidentID = incident.ID;
            if (incident.IncidentData is not null)
            {
                _number = incident.IncidentData?.IncidentNumber;
                _startedAt = incident.StartedAt;
                _endedAt = incident.EndedAt ?? incident.TimeStamp;
                _comment = incident.IncidentData?.Comments;
            }
            else
            {
                _startedAt = incident.StartedAt;
                _endedAt = incident.EndedAt ?? incident.TimeStamp;
                _comment = string.Empty;
            }
        }
    }
}
