using Caliburn.Micro;
using System;
using System.Linq.Expressions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class SectionModel : PropertyChangedBase
    {
        private string _name;
        public Guid Id { get; set; }

        /// <summary>
        /// Name may be read before it is assigned; the getter trims the stored value when there is one.
        /// Bindings see the trimmed text, while change detection compares the raw value.
        /// </summary>
        public string Name
        {
            get { return _name == null ? null : _name.Trim(); }
            set
            {
                // Notification fires only on a real change, so assigning an equal value raises no
                // PropertyChanged.
                if (!Equals(_name, value))
                {
                    _name = value;
                    NotifyOfPropertyChange(() => Name);
                }
            }
        }

        private bool _isSelected;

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

        public string OrderByField { get; set; }


    }
}
