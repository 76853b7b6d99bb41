/*
 * Holds one base station's display state for binding: an Id, a user-set name that falls back to
 * the machine name, and selection and locality flags. Each setter raises a change notification
 * only when the value differs, so assigning the same value again leaves bound views alone.
 */
using Caliburn.Micro;
using System;
using System.Linq.Expressions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class BaseStationModel : PropertyChangedBase
    {
        private string _name;
        public Guid Id { get; set; }

        public string Name
        {
            get
            {
                // A null, empty or whitespace-only name gives the trimmed machine name instead.
                // For example, _name "  " with _machineName "BS-01 " returns "BS-01". Setting
                // MachineName raises no Name notification, so a view showing the fallback does not
                // update by itself.
                return !string.IsNullOrWhiteSpace(_name) ? _name.Trim() : _machineName.Trim();
            }
            set
            {
                if (!Equals(_name, value))
                {
                    _name = value;
                    NotifyOfPropertyChange(() => Name);
                }
            }
        }

        private bool _isSelected;
        private bool _isLocal;
        private string _machineName;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (!Equals(_isSelected, value))
                {
                    _isSelected = value;
                    NotifyOfPropertyChange(() => IsSelected);
                }
            }
        }

        public bool IsLocal
        {
            get { return _isLocal; }
            set
            {
                if (!Equals(_isLocal, value))
                {
                    _isLocal = value;
                    NotifyOfPropertyChange(() => IsLocal);
                }
            }
        }

        public string MachineName
        {
            get { return _machineName; }
            set
            {
                if (!Equals(_machineName, value))
                {
                    _machineName = value;
                    NotifyOfPropertyChange(() => MachineName);
                }
            }
        }

        public string OrderByField { get; set; }


    }
}
