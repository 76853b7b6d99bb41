/*
 * Presents one self-test run for display. It derives date, time and result text from two stored
 * values and announces the derived properties whenever their source changes.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Domain.Models
{
    public class AlphaScoutSelfTestHistoryModel : PropertyChangedBase
    {
        private DateTime _performedAt;
        private bool? _testSuccessful;

        public DateTime PerformedAt
        {
            get { return _performedAt; }
            set
            {
                _performedAt = value;
                NotifyOfPropertyChange(() => PerformedAt);
                // DisplayDate and DisplayTime have no fields of their own, so they must be
                // announced here for bindings to refresh.
                NotifyOfPropertyChange(() => DisplayDate);
                NotifyOfPropertyChange(() => DisplayTime);
            }
        }

        public bool? TestSuccessful
        {
            get { return _testSuccessful; }
            set
            {
                _testSuccessful = value;
                NotifyOfPropertyChange(() => TestSuccessful);
                NotifyOfPropertyChange(() => TestDisplayResult);
            }
        }

        public string DisplayDate
        {
            get
            {
                // DateTime.MinValue, the default for an unset PerformedAt, shows as "-". Other
                // values use the current culture's short date format, as DisplayTime does with the
                // short time format.
                return PerformedAt == DateTime.MinValue
                    ? "-"
                    : PerformedAt.ToShortDateString();
            }
        }

        public string DisplayTime
        {
            get
            {
                return PerformedAt == DateTime.MinValue
                    ? "-"
                    : PerformedAt.ToShortTimeString();
            }
        }

        public string TestDisplayResult
        {
            get
            {
                // There are three states: null shows "-", while true and false pick the success
                // and failure resource strings.
                return TestSuccessful.HasValue
                    ? TestSuccessful.Value
                        ? Properties.Resources.AlphaLinkSelfTestSuccsessful
                        : Properties.Resources.AlphaLinkSelfTestUnsuccsessful
                    : "-";
            }
        }
    }
}
