/*
 * Maps a TIC backlight tilt-down behavior message onto a choice between two timeouts and back.
 * Reading accepts only a TIMEOUT behavior that carries a duration of exactly 10 or 300 seconds;
 * anything else leaves no selection, which keeps Exists false and makes ToProto return null.
 */
using ELRONEX.Scba.G1;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class G1TicBacklightTiltDownBehaviorModel : ValidationChildModelBase
    {
        /// <summary>
        /// The two choices stand for message durations of 10 and 300 seconds.
        /// </summary>
        public enum TicBacklightTiltDownSelection
        {
            ENTER_SLEEP_MODE_AFTER_10_SECONDS,
            ENTER_SLEEP_MODE_AFTER_5_MINUTES
        }

        private TicBacklightTiltDownSelection? _ticTiltDownSelection;
        public TicBacklightTiltDownSelection? TicTiltDownSelection
        {
            get { return _ticTiltDownSelection; }
            set
            {
                if (_ticTiltDownSelection != value)
                {
                    _ticTiltDownSelection = value;
                    NotifyOfPropertyChange(() => TicTiltDownSelection);
                    RefreshExists();
                }
            }
        }

        public G1TicBacklightTiltDownBehaviorModel() { }

        public G1TicBacklightTiltDownBehaviorModel(SystemConfiguration.TicBacklightTiltDownBehavior behavior)
            : this()
        {
            if (behavior.HasBehavior && behavior.HasDuration && (behavior.behavior == SystemConfiguration.BacklightTiltDownBehaviorType.BACKLIGHT_TILT_DOWN_TIMEOUT))
            {
                // For example, a duration of 60 matches neither case and leaves the model without
                // a selection.
                switch (behavior.duration)
                {
                    case 10:
                        TicTiltDownSelection = TicBacklightTiltDownSelection.ENTER_SLEEP_MODE_AFTER_10_SECONDS;
                        break;
                    case 300:
                        TicTiltDownSelection = TicBacklightTiltDownSelection.ENTER_SLEEP_MODE_AFTER_5_MINUTES;
                        break;
                    default:
                        TicTiltDownSelection = null;
                        break;
                }
            }
            else
            {
                TicTiltDownSelection = null;
            }
        }

        private void RefreshExists()
        {
            // Exists follows the selection here, but it can also be set directly through the base
            // property.
            Exists = TicTiltDownSelection.HasValue;
        }

        protected override void OnExistsChanged()
        {
            // Re-announces the selection so a bound view refreshes it when Exists flips.
            NotifyOfPropertyChange(() => TicTiltDownSelection);
        }

        public SystemConfiguration.TicBacklightTiltDownBehavior ToProto()
        {
            if (!Exists)
                return null;

            // Any selection other than the 10-second choice, including none when Exists was set
            // directly, is written as a duration of 300.
            return new SystemConfiguration.TicBacklightTiltDownBehavior
            {
                behavior = SystemConfiguration.BacklightTiltDownBehaviorType.BACKLIGHT_TILT_DOWN_TIMEOUT,
                duration = (uint)(TicTiltDownSelection == TicBacklightTiltDownSelection.ENTER_SLEEP_MODE_AFTER_10_SECONDS ? 10 : 300)
            };
        }
    }
}
