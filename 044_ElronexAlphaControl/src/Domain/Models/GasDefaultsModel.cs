/*
 * Holds one gas sensor's default settings as a bindable, validated model. Each setter stores its
 * value and raises a change notification. The range bounds are coupled. Changing either bound
 * rebuilds the whole rule set through SetValidation, because each bound's allowed limits are
 * computed from the other's current value when the rules are built. The constructor builds the
 * rules once, so a new instance is checked from the start.
 */
using System;
using System.Linq.Expressions;
using Elronex.AlphaControl.Services.Validation;

namespace Elronex.AlphaControl.Domain.Models
{
    public class GasDefaultsModel : ValidationModelBase, IModelView
    {
        private string sensorName;
        private string shortName;
        private string gasType;
        private int rangeMinimum;
        private int rangeMaximum;
        private int decimals;
        private double multiplier;
        private int gasNumber;
        private string gasDimension;
        private bool isActive;

        public Guid ID { get; set; }
        /// <summary>
        /// Floored at zero, so a maximum of 0 yields 0 rather than -1.
        /// </summary>
        public int RangeMaximumMinusOne => Math.Max(0, RangeMaximum - 1);
        /// <summary>
        /// Not clamped; it serves as the lowest value the maximum may take.
        /// </summary>
        public int RangeMinimumPlusOne => RangeMinimum + 1;

        public string SensorName
        {
            get => sensorName;
            set
            {
                sensorName = value;
                NotifyOfPropertyChange(() => SensorName);
            }
        }

        public string ShortName
        {
            get => shortName;
            set
            {
                shortName = value;
                NotifyOfPropertyChange(() => ShortName);
            }
        }

        public string GasType
        {
            get => gasType;
            set
            {
                gasType = value;
                NotifyOfPropertyChange(() => GasType);
            }
        }

        public int RangeMinimum
        {
            get => rangeMinimum;
            set
            {
                // An unchanged value returns early, which skips both the rule rebuild and the
                // notifications.
                if (value.Equals(rangeMinimum))
                    return;
                rangeMinimum = value;
                SetValidation();
                NotifyOfPropertyChange(() => RangeMinimum);
                // The maximum is notified too because its rule was just rebuilt from the new
                // minimum, so its error state can change without its value changing.
                NotifyOfPropertyChange(() => RangeMaximum);
                NotifyOfPropertyChange(() => RangeMinimumPlusOne);
            }
        }

        public int RangeMaximum
        {
            get => rangeMaximum;
            set
            {
                if (value.Equals(rangeMaximum))
                    return;

                rangeMaximum = value;
                SetValidation();
                // The minimum is re-notified for the same reason: its allowed upper limit depends
                // on the maximum.
                NotifyOfPropertyChange(() => RangeMinimum);
                NotifyOfPropertyChange(() => RangeMaximum);
                NotifyOfPropertyChange(() => RangeMaximumMinusOne);
            }
        }

        public int Decimals
        {
            get => decimals;
            set
            {
                decimals = value;
                NotifyOfPropertyChange(() => Decimals);
            }
        }

        public double Multiplier
        {
            get => multiplier;
            set
            {
                multiplier = value;
                NotifyOfPropertyChange(() => Multiplier);
            }
        }

        public int GasNumber
        {
            get => gasNumber;
            set
            {
                gasNumber = value;
                NotifyOfPropertyChange(() => GasNumber);
            }
        }

        public string GasDimension
        {
            get => gasDimension;
            set
            {
                gasDimension = value;
                NotifyOfPropertyChange(() => GasDimension);
            }
        }

        public bool IsActive
        {
            get => isActive;
            set
            {
                isActive = value;
                NotifyOfPropertyChange(() => IsActive);
            }
        }

        /// <summary>
        /// Strings start empty instead of null, and numeric fields keep their default of zero.
        /// </summary>
        public static GasDefaultsModel Empty()
        {
            return new GasDefaultsModel
            {
                GasDimension = string.Empty,
                SensorName = string.Empty,
                ShortName = string.Empty,
                GasType = string.Empty
            };
        }

        public GasDefaultsModel()
        {
            SetValidation();
        }

        private void SetValidation()
        {
            // Replaces _validation on every call. Limits are captured as plain values at build
            // time, so the rules go stale unless rebuilt after a bound changes. With minimum 5,
            // the maximum must lie in [6, int.MaxValue]. With minimum -3 and maximum -1,
            // Math.Max(1, -2) gives 1, so the maximum must be at least 1. Decimals is limited to
            // 0..254.
            _validation = this.WithValidations()
                .ValidateThat<IsRequired, string>(() => SensorName)
                .ValidateThat<IsStringLength, string>(() => SensorName, 20)
                .ValidateThat<IsRequired, string>(() => ShortName)
                .ValidateThat<IsStringLength, string>(() => ShortName, 10)
                .ValidateThat<IsRequired, string>(() => GasType)
                .ValidateThat<IsStringLength, string>(() => GasType, 20)
                .ValidateThat<IsRequired, string>(() => GasDimension)
                .ValidateThat<IsStringLength, string>(() => GasDimension, 10)
                .ValidateThat<IsRequired, int>(() => RangeMinimum)
                .ValidateThat<IsRequired, int>(() => RangeMaximum)
                .ValidateThat<IsIntegerInRange, int>(() => RangeMaximum, RangeMaximum < 0 ? Math.Max(1,RangeMinimumPlusOne) : RangeMinimumPlusOne, int.MaxValue)
                .ValidateThat<IsRequired, int>(() => GasNumber)
                .ValidateThat<IsIntegerInRange, int>(() => GasNumber, 0, int.MaxValue)
                .ValidateThat<IsRequired, double>(() => Multiplier)
                .ValidateThat<IsDoubleInRange, double>(() => Multiplier, 0D, double.MaxValue)
                .ValidateThat<IsRequired, int>(() => Decimals)
                .ValidateThat<IsIntegerInRange, int>(() => Decimals, 0, byte.MaxValue - 1);

            // The minimum rule is added only for a negative minimum or a positive one below the
            // maximum. A zero minimum gets no range rule. Minimum -2 with maximum 10 must lie in
            // [0, 9] and fails. Minimum 12 with maximum 10 adds no rule, so the error shows on the
            // maximum instead.
            if(RangeMinimum < 0 || (RangeMinimum > 0 && RangeMinimum < RangeMaximum))
                _validation.ValidateThat<IsIntegerInRange, int>(() => RangeMinimum,
                    0, Math.Max(0, RangeMaximumMinusOne));
        }       
    }
}
