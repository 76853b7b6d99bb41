/*
 * A Caliburn.Micro screen that collects a cloud registration code, validates it and runs a
 * registration coroutine for the current cloud service. SetData must supply the service before
 * activation, because OnActivate subscribes to its PropertyChanged event and OnDeactivate
 * unsubscribes. Validation feeds CanNavigateRegister through IDataErrorInfo. NavigateRegister
 * yields the register routine. On success it updates the service and clears the code; on failure
 * it refocuses the code field. Either way it publishes a MessageHubCloudRegistrationCompleted
 * message.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Services.Validation;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Cloud
{
	public class CloudServiceRegisterViewModel : ViewModelBase
        , ICloudServiceRegisterViewModel
        , ICloudServicePageViewModel
        , IDataErrorInfo
	{
        private IValidationHelper _validation;
        private ICloudServiceViewModel _currentCloudService;
        private readonly IEventAggregator _messenger;
        private readonly IServiceLocator _serviceLocator;
        #region Constructors

        public CloudServiceRegisterViewModel(IServiceLocator serviceLocator, IEventAggregator messenger)
        {
            _serviceLocator = serviceLocator;
            _messenger = messenger;
            // Code starts empty before the length rule below is set up, so the field never begins
            // with a null string.
            Code = string.Empty;

            InitializeValidation();
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            // Releases the validation helper built in InitializeValidation before the base class
            // cleanup.
            _validation.SafeDispose();
            base.Dispose(disposing, disposed);
        }

        #endregion
	    public string Code { get; set; }

        public void Show()
        {
            Code = string.Empty;
            NotifyOfPropertyChange(() => Code);
            FocusCode(null);
        }
        public void SetData(ICloudServiceViewModel cloudService)
        {
            _currentCloudService = cloudService;

            // An empty property name tells bindings that every property changed, so all values and
            // their validation are re-read for the new service.
            this.NotifyOfPropertyChange(string.Empty);
        }

        void OnCloudServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The screen refreshes all its bindings only while the service is still unregistered;
            // changes after registration are ignored.
            if (!_currentCloudService.CloudService.IsRegistered)
            {
                this.NotifyOfPropertyChange(string.Empty);
            }
        }

		#region IDataErrorInfo

	    public string this[string columnName]
	    {
            get
            {
                // Each per-field check also raises a change for CanNavigateRegister, so the
                // register action's enabled state follows the latest input.
                NotifyOfPropertyChange(() => CanNavigateRegister);
                _validation.Validate(columnName);

                return _validation.GetErrorsAsString(columnName);
            }
	    }

	    public string Error
	    {
            get
            {
                // Runs every rule; an empty result means there are no errors.
                _validation.Validate();

                return _validation.GetErrorsAsString();
            }
        }
		#endregion

		public bool CanNavigateRegister
		{
			get
			{
			    // Reading this runs full validation each time.
			    return string.IsNullOrEmpty(Error);
			}
		}

	    public IEnumerable<IResult> NavigateRegister()
	    {
            // Guards against invocation while disabled by yielding nothing.
            if (!CanNavigateRegister)
            {
                yield break;
            }
            // The using block keeps the routine alive until after the completion message is
            // published.
            using (var registerRoutine = CreateRegisterRoutine(_currentCloudService.CloudService.NetworkNode, Code))
            {
                // Caliburn runs the yielded result and resumes here when it finishes, so Succeeded
                // is read only after the attempt ends.
                yield return registerRoutine;
                if (registerRoutine.Succeeded)
                {
                    registerRoutine.UpdateCloudService(_currentCloudService.CloudService);

                    Code = string.Empty;
                    NotifyOfPropertyChange(() => Code);

                    _currentCloudService.Invalidate();
                }
                else
                {
                    FocusCode(GetView());
                }

                _messenger.Publish(new MessageHubCloudRegistrationCompleted
                        {
                            Success = registerRoutine.Succeeded,
                        });
            }
        }
        
        /// <summary>
        /// Overridable factory for the register routine, built from the network node and the
        /// entered code.
        /// </summary>
        protected virtual ICloudConnectionRegisterRoutine CreateRegisterRoutine(string
            networkNode, string code)
        {
            return new CloudConnectionRegisterRoutine(_serviceLocator.Resolve<IAlphaPersonalNetworkService>()
                , networkNode, code);
        }
        
        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            _currentCloudService.PropertyChanged -= OnCloudServicePropertyChanged;
        }
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            FocusCode(view);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            Code = string.Empty;
            _currentCloudService.PropertyChanged += OnCloudServicePropertyChanged;

            FocusCode(GetView());
            NotifyOfPropertyChange(string.Empty);
        }

        private void FocusCode(object view)
        {
            // Falls back to the attached view; focus is set only when there is a DependencyObject,
            // so nothing happens before a view exists.
            var menuButton = view ?? GetView();
            if (menuButton is DependencyObject)
            {
                _serviceLocator.Resolve<ICoRoutineFactory>()
                    .SetFocus(() => Code, menuButton as DependencyObject)
                    .Execute();
            }
        }
        private void InitializeValidation()
        {
			// Registers a single length rule on Code; the returned helper is what the indexer and
			// Error query.
			_validation = this.WithValidations()
                .ValidateThat(new IsStringLengthInRange(6, 7), () => Code);
        }
    }

    /// <summary>
    /// Message published after each registration attempt, carrying whether it succeeded.
    /// </summary>
    public class MessageHubCloudRegistrationCompleted
    {
        public bool Success { get; set; }
    }
}
