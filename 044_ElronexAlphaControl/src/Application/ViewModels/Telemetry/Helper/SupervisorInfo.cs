/*
 * Holds a supervisor's name and the number of other supervisors, with change notification for
 * binding. The constructor calls Reset, so a new instance starts with a null name and a count of
 * zero. Setting Name also raises IsDefaultName, which stays true while the name equals the null
 * default.
 */
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Helper
{
    public class SupervisorInfo : PropertyChangedBase
    {
        private string _name;
        private int _otherSupervisorsCount;

        /// <summary>
        /// IsDefaultName compares against null, so an empty string does not count as the default.
        /// </summary>
        const string defaultEmptyName = null;

        public SupervisorInfo()
        {
            Reset();
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => IsDefaultName);
            }
        }

        public int OtherSupervisorsCount
        {
            get
            {
                return _otherSupervisorsCount;
            }
            set
            {
                _otherSupervisorsCount = value;
                NotifyOfPropertyChange(() => OtherSupervisorsCount);
            }
        }

        public bool IsDefaultName
        {
            get
            {
                return Name == defaultEmptyName;
            }
        }

        public void Reset()
        {
            Name = null;
            OtherSupervisorsCount = 0;
        }
    }
}
