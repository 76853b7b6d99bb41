/*
 * Edits one cylinder pressure preset for binding, with validation registered in the constructor.
 * Empty builds a blank preset whose bottle standard follows the global pressure-threshold
 * compliance setting. The constructor captures the global pressure scale at creation. Setters
 * notify on every assignment except BottleStandardID, which skips equal values.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Domain.Models
{
    public class CylinderPressureDefaultsModel : ValidationModelBase, IModelView
    {
        private decimal pressure;
        private string description;
        private decimal pressureDrop;
        private decimal pressureZero;
        private bool isDefault;
        private Guid bottleStandardID;

        private PressureScale _settingsPressureScale;

        public Guid ID { get; set; }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                NotifyOfPropertyChange(() => Description);
            }
        }

        public decimal Pressure
        {
            get { return pressure; }
            set
            {
                pressure = value;
                NotifyOfPropertyChange(() => Pressure);
            }
        }

        public decimal PressureDrop
        {
            get { return pressureDrop; }
            set
            {
                pressureDrop = value;
                NotifyOfPropertyChange(() => PressureDrop);
            }
        }

        public Guid BottleStandardID
        {
            get { return bottleStandardID; }
            set
            {
                // Equal Guids return early, so re-assigning the same standard raises no notice.
                if (value == bottleStandardID)
                {
                    return;
                }

                bottleStandardID = value;
                NotifyOfPropertyChange(() => BottleStandardID);
            }
        }

        public bool IsDefault
        {
            get { return isDefault; }
            set
            {
                isDefault = value;
                NotifyOfPropertyChange(() => IsDefault);
            }
        }

        public decimal PressureZero
        {
            get { return pressureZero; }
            set
            {
                pressureZero = value;
                NotifyOfPropertyChange(() => PressureZero);
            }
        }

        /// <summary>
        /// The initializer runs after the constructor, so the rules are already registered when
        /// Description is set to empty.
        /// </summary>
        public static CylinderPressureDefaultsModel Empty()
        {
            return new CylinderPressureDefaultsModel()
            {
                Description = string.Empty,
                BottleStandardID = GetBottleStandardId()
            };
        }

        private static Guid GetBottleStandardId()
        {
            // This lookup goes through Caliburn's IoC.Get, while the constructor resolves the same
            // interface through ServiceLocator.
            var settings = IoC.Get<IGlobalSettingMapper>();

            // En maps to BottleStandard.EN and Nfpa to NFPA; any other compliance value also falls
            // back to EN.
            switch (settings.PressureThresholdCompliance)
            {
                case PressureThresholdCompliance.En:
                    return BottleStandard.EN;
                case PressureThresholdCompliance.Nfpa:
                    return BottleStandard.NFPA;
                default:
                    return BottleStandard.EN;
            }
        }

        public CylinderPressureDefaultsModel()
        {
            var settings = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>();
            // Taken once, so a later change to the global scale is not seen by this instance.
            _settingsPressureScale = settings.PressureScale;

            // Description is required and limited by IsStringLength with 50, and PressureZero and
            // PressureDrop are required; Pressure has no rule.
            _validation = this.WithValidations()
                .ValidateThat<IsRequired, string>(() => Description)
                .ValidateThat<IsStringLength, string>(() => Description, 50)
                .ValidateThat<IsRequired, decimal>(() => PressureZero)
                .ValidateThat<IsRequired, decimal>(() => PressureDrop);
        }
    }
}
