/*
 * Edits an optional backlight tilt setting made of a behavior type and a duration typed as text,
 * and turns it into a BacklightTiltBehavior message. Either field being set marks the setting as
 * present through the inherited Exists flag, and a model with neither converts to null. Duration
 * is checked against the bounds 5 and 60, and ToProto refuses to build a message while errors
 * remain.
 */
using System;
using System.Globalization;
using System.IO;
using Elronex.AlphaControl.Services.Validation;
using ELRONEX.Scba.G1;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class G1BacklightTiltBehaviorModel : ValidationChildModelBase
    {
        private string _duration = "";

        private SystemConfiguration.BacklightTiltBehaviorType? _behavior;

        public SystemConfiguration.BacklightTiltBehaviorType? BehaviorType
        {
            get { return _behavior; }
            set
            {
                if (_behavior != value)
                {
                    _behavior = value;
                    NotifyOfPropertyChange(() => BehaviorType);
                    // Duration is re-announced so a bound view re-reads it, together with its
                    // validation result, when the behavior changes.
                    NotifyOfPropertyChange(() => Duration);

                    RefreshExists();
                }
            }
        }

        public string Duration
        {
            get { return _duration; }
            set
            {
                if (!string.Equals(_duration, value))
                {
                    _duration = value;
                    NotifyOfPropertyChange(() => Duration);

                    RefreshExists();
                }
            }
        }

        public G1BacklightTiltBehaviorModel()
        {
            Validation = this.WithValidations().ValidateThat<IsStringInRangeOrEmpty, string>(() => Duration, 5, 60);
        }

        public G1BacklightTiltBehaviorModel(SystemConfiguration.BacklightTiltBehavior behavior):this()
        {
            BehaviorType = behavior.behavior;
            Duration = behavior.duration.ToString(CultureInfo.InvariantCulture);
        }

        private void RefreshExists()
        {
            Exists = BehaviorType.HasValue || !string.IsNullOrEmpty(Duration);
        }

        protected override void OnExistsChanged()
        {
            NotifyOfPropertyChange(() => Duration);
        }

        public SystemConfiguration.BacklightTiltBehavior ToProto()
        {
            if ( !Exists )
                return null;

            // HasErrors is checked first; when it is false, indexing Duration re-runs that one
            // property's validation through the base indexer before the result is tested.
            if (HasErrors || (this["Duration"] != null))
                throw new InvalidDataException(Error);

            // An empty Duration falls back to 30 seconds, "45" becomes 45, and a missing behavior
            // is sent as BACKLIGHT_TILT_NEVER.
            UInt32 seconds = 30;
            if ( !string.IsNullOrEmpty(Duration) )
            {
                seconds = UInt32.Parse(Duration);
            }

            return new SystemConfiguration.BacklightTiltBehavior
            {
                behavior = BehaviorType ?? SystemConfiguration.BacklightTiltBehaviorType.BACKLIGHT_TILT_NEVER,
                duration = seconds
            };
        }
    }
}
