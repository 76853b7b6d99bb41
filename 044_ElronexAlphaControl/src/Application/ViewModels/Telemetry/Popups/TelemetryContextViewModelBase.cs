/*
 * Shared base for telemetry context popups. It keeps the service locator and telemetry service
 * given to the constructor, and exposes an open flag that raises change notification. Close clears
 * that flag.
 */
using System;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups
{
    public abstract class TelemetryContextViewModelBase
        : ViewModelBase, ITelemetryContextViewModel, IDisposable
    {
        private bool _isOpen;
        protected IServiceLocator _serviceLocator;

        protected ITelemetryService _telemetryService;

        public TelemetryContextViewModelBase(
            IServiceLocator serviceLocator,
            ITelemetryService telemetryService)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;
        }

        protected IEventAggregator Messenger
        {
            // The event aggregator is resolved from the locator on every access and is not cached.
            get { return _serviceLocator.Resolve<IEventAggregator>(); }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            protected set
            {
                // Notification is raised only on a real change, so repeated Close calls raise no
                // extra events.
                if (value != _isOpen)
                {
                    _isOpen = value;
                    NotifyOfPropertyChange(() => IsOpen);
                }
            }
        }

        public virtual void Close()
        {
            IsOpen = false;
        }
    }
}
