/*
 * Lets the user correct a cylinder's current pressure in the display scale chosen in global
 * settings. SetData takes values in the caller's scale, converts and rounds them into that display
 * scale, and rebuilds validation. GetData converts the edited value back into whatever scale the
 * caller asks for. Validation runs through IDataErrorInfo and drives CanNavigateAccept, so
 * NavigateAccept hands control to the Navigator only when no errors remain. SetData must run
 * before a check fires, because the range check reads MaxPressure.
 */
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows;
using Elronex.Library.Exceptions;
using Elronex.AlphaControl.Services.Validation;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryEditPressureViewModel : ViewModelBase, IDataErrorInfo, ITelemetryEditPressureViewModel
    {
        private IServiceLocator serviceLocator;
        private ITelemetryService telemetryService;
        /// <summary>
        /// The display scale is read once in LoadSettings; a later settings change does not reach
        /// an instance that already exists.
        /// </summary>
        private PressureScale pressureUnits;
        private IValidationHelper validation;
        
        [ImportingConstructor]
        public TelemetryEditPressureViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
        {
            this.serviceLocator = serviceLocator;
            this.telemetryService = telemetryService;

            TeamName = string.Empty;

            LoadSettings();
            InitializeValidation();
        }

        public bool CanNavigateTo => true;
        public INavigationConductor Navigator { get; set; }

        public PressureScale PressureUnits { get { return pressureUnits; } }
        public int? CurrentPressure { get; set; }
        public int? MaxPressure { get; private set; }
        public string TeamName { get; private set; }

        public override void Dispose(bool disposing, bool disposed)
        {
            TypeExtensions.SafeDispose(ref validation);
            base.Dispose(disposing, disposed);
        }

        public void SetData(int currentPressure, int maxPressure, PressureScale pressureScale, string teamName)
        {
            TeamName = teamName;
            MaxPressure = (int)Math.Round(Pressure.From(pressureScale, maxPressure).To(pressureUnits));
            CurrentPressure = (int)Math.Round(Pressure.From(pressureScale, currentPressure).To(pressureUnits));
            InitializeValidation();

            // An empty property name tells bindings that every property changed, so TeamName,
            // MaxPressure and CurrentPressure are all read again.
            this.NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// An empty CurrentPressure is returned as null.
        /// The result is rounded again in the target scale.
        /// </summary>
        public void GetData(out int? currentPressure, PressureScale pressureScale)
        {
            // With the display in Psi and a request in bar, 4500 psi becomes 310.26 bar and is
            // returned as 310. Converted back, that is about 4496 psi, so a round trip can drift
            // by a few units.
            currentPressure = CurrentPressure.HasValue
                ? (int?)(int)Math.Round(Pressure.From(pressureUnits, CurrentPressure.Value).To(pressureScale))
                : null;
        }

        #region IDataErrorInfo
        public string this[string columnName]
        {
            get
            {
                // Every per-field check raises CanNavigateAccept, whose getter reruns full
                // validation through Error, so Caliburn re-evaluates whether the accept action is
                // enabled.
                NotifyOfPropertyChange(() => CanNavigateAccept);
                validation.Validate(columnName);
                return validation.GetErrorsAsString(columnName);
            }
        }

        public string Error
        {
            get
            {
                validation.Validate();
                return validation.GetErrorsAsString();
            }
        }
        #endregion

        public bool CanNavigateAccept
        {
            get
            {
                return string.IsNullOrEmpty(Error);
            }
        }

        public string ValidateCurrentPressure(int? currentPressure)
        {
            PressureScale scale = pressureUnits;
            // The upper bound is MaxPressure plus a fixed 1421 psi, converted to the display scale
            // and rounded. With the display in Psi and MaxPressure 4500, values from 0 to 5921
            // pass, 6000 or -1 return the range message, and an empty value passes.
            // MaxPressure.Value throws if SetData has not run.
            double max_pressure_in_current_pressure_scale = Pressure.From(scale, Convert.ToDouble(MaxPressure.Value)).To(PressureScale.Psi) + 1421;
            int? expected_pressure_in_pressure_units = (int)Math.Round(Pressure.FromPsi(max_pressure_in_current_pressure_scale).To(pressureUnits));
            if (currentPressure.HasValue && !(currentPressure >= 0 && (currentPressure <= expected_pressure_in_pressure_units)))
                return string.Format(Properties.Resources.ValidationErrorNumericRange, 0, expected_pressure_in_pressure_units);

            return null;
        }

        public void NavigateBack()
        {
            Navigator.Back(this);
        }

        public void NavigateAccept()
        {
            if (CanNavigateAccept)
            {
                Navigator.Accept(this);
            }
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Starts a Caliburn coroutine that moves focus to the CurrentPressure control in the
            // loaded view; the cast requires the view to be a DependencyObject.
            Coroutine.BeginExecute(
                SetFocusRoutine.ByProperty(() => CurrentPressure).GetEnumerator(),
                new ActionExecutionContext { View = (DependencyObject)view },
                null);
        }

        private void LoadSettings()
        {
            var settingsMapper = serviceLocator.Resolve<IGlobalSettingMapper>();
            pressureUnits = settingsMapper.PressureScale;
        }

        private void InitializeValidation()
        {
            // Registers ValidateCurrentPressure for CurrentPressure. SetData calls this again so
            // the rule is built after the new MaxPressure is set.
            validation = this.WithValidations()
                .ValidateWithCallback(() => CurrentPressure, cp => this.ValidateCurrentPressure(cp));
        }

        void IViewModelBase.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }
    }
}
