using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.M1.Bt;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.AlphaControl.Application.Messages;
using Elronex.Device.M1.Bt.Messages;
using NLog;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    /// <summary>
    /// Conducts one device sub view at a time and delegates device discovery and connection state
    /// to the Bluetooth helper it owns.
    /// </summary>
    public class BluetoothM1ConnectionViewModel : Conductor<IM1DeviceViewModel>, IDisposable, IHandle<CultureChangeMessage>, IOpenLog, IBluetoothOwner
    {
        #region Constants and Fields

        private readonly NLog.Logger Logger;

        private IEventAggregator _messenger;

        private readonly IAppPrincipal _principal;

        private bool _disposed;

        private bool _isOverlayVisible;

        private M1BluetoothModuleManager _configManager;

        private readonly IBluetoothHelperFactory _bluetoothHelperFactory;
        private readonly IBluetoothHelper _bluetoothHelper;

        #endregion

        #region Constructors

        [ImportingConstructor]
        public BluetoothM1ConnectionViewModel(IAppPrincipal principal, IEventAggregator messenger, IBluetoothHelperFactory bluetoothHelperFactory)
        {
            // Registers the protobuf message types from the M1 Bluetooth assembly before the
            // helper is created, so that requests such as finding devices can be serialized.
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(M1BluetoothFindDevicesRequest)));

            _principal = principal;
            _bluetoothHelperFactory = bluetoothHelperFactory;
            Logger = NLogManager.GetLogger(GetType());

            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            _messenger = messenger;

            _messenger.Subscribe(this);

            // The helper receives this instance as its owner and calls back into it for property
            // change notifications and search completion.
            _bluetoothHelper = _bluetoothHelperFactory.GetBluetoothHelper(this, Logger, messenger);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="BluetoothM1ConnectionViewModel"/> class. 
        /// Allows an object to try to free resources and perform other cleanup operations before it is reclaimed by garbage collection.
        /// </summary>
        /// <remarks>
        /// A destructor, also called a finalizer, is used to destruct instances of classes. 
        /// In the .NET Framework, the garbage collector automatically manages the allocation and release of memory for the managed objects in your application. 
        /// However, you might still need to use destructors to perform cleanup operations for your class.
        /// A class can only have one destructor. Destructors cannot be inherited or overloaded. 
        /// Destructors cannot be called. They are invoked automatically.
        /// A destructor does not take modifiers or have parameters.
        /// Implicitly, the destructor for the base class is called after the destructor for this instance has executed; 
        /// see <seealso href="https://msdn.microsoft.com/en-us/library/vstudio/66x0w9ew.aspx">B.14.7 Destructors</seealso>.
        /// For example, the destructor for this instance may execute from the most specialized class to the least specialized class, 
        /// e.g. 
        /// instance destructor
        ///    then base instance destructor
        ///       then base instance destructor
        ///          then base instance destructor.
        /// </remarks>
        ~BluetoothM1ConnectionViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);

            // Passing false means the finalizer path does not come from an explicit Dispose call,
            // though the shared overload handles both the same way.
            Dispose(false, ref _disposed);
        }

        /// <summary>
        /// SelectedDevice is the selected device.  
        /// SelectedDevice is required to remain in the ViewModel 
        /// along with its accessor methods as SelectedDevice is 
        /// Bound from the View, using its representation in the standard View, BluetoothSelectDeviceView.xaml.
        /// </summary>
        public BluetoothDeviceModel SelectedDevice
        {
            get
            {
                // This _might_ return null but at this time it's the best we can do, the Bound property needs a get and a set
                // because it's part of that chunk of XAML that is shared with the Tag Reader, and needs to be common.
                // It's not really used.
                return Devices.OfType<BluetoothDeviceModel>().FirstOrDefault(d => d.IsSelected);
            }
            // The empty setter exists only so the shared view can bind two-way; selection is
            // actually changed through Select.
            set { }
        }

        /// <summary>
        /// ConnectedModule is the property to which the View binds in the Bound property fashion.
        /// ConnectedModule must remain, and must retrieve the connected module from the bluetooth helper
        /// carried as a field within this ViewModel instance.
        /// </summary>
        public BluetoothModuleModel ConnectedModule
        {
            get
            {
                return _bluetoothHelper.ConnectedModule;
            }
        }

        /// <summary>
        /// HasDevices is the property to which the View binds in the Bound property fashion.
        /// HasDevices must remain, and must retrieve the 'HasDevices' boolean from the bluetooth helper
        /// carried as a field within this ViewModel instance.
        /// </summary>
        public bool HasDevices
        {
            get
            {
                return _bluetoothHelper.HasDevices;
            }
        }

        public bool CanNavigateHome
        {
            get { return true; }
        }

        public bool CanRead
        {
            // Read is enabled only while some listed device is flagged as selected.
            get { return Devices.Any(d => d.IsSelected); }
        }

        public Visibility CanReadDebug
        {
            get { return Visibility.Collapsed; }
        }

        public Visibility CanAnalyze
        {
            get { return Visibility.Collapsed; }
        }

        public IObservableCollection<BlockableDeviceModel> Devices
        {
            get { return _bluetoothHelper.Devices; }
        }

        #endregion

        #region Disposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, 
        /// or resetting unmanaged resources.
        /// </summary>
        /// <remarks>
        /// <see cref="System.IDisposable"/>
        /// </remarks>
        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);

            Dispose(true, ref _disposed);
        }

        /// <summary>
        /// Overload of the Dispose() method accepting the managed and disposed parameters
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        /// <param name="disposed">
        /// The disposed.
        /// </param>
        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            // Hide the shell overlay first, while the messenger is still available to publish the
            // hide message.
            if (_isOverlayVisible)
            {
                HideOverlay();
            }

            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                // Clearing the messenger makes later calls to NavigateBack and HideOverlay do
                // nothing instead of publishing.
                _messenger = null;
            }
            // Unlike deactivation, disposal also releases the device locator.
            _bluetoothHelper.DisposeIncludingDeviceLocator(true);

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Cultures the changed.
        /// </summary>
        /// <param name="message">
        /// The change.
        /// </param>
        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);

            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                // An empty property name tells the bindings to refresh every property, so
                // localized texts are read again.
                NotifyOfPropertyChange(string.Empty);
            }

        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // The manager is released on deactivation, so it is rebuilt lazily each time the
            // screen is activated again.
            if (_configManager == null)
                _configManager = new M1BluetoothModuleManager(ServiceLocator.Instance.Resolve<IM1ServiceBusFactory>());

            base.ActivateItem(new M1ConnectToDeviceViewModel(this));

            // The connect sub view is activated before the search starts.
            StartLookingForADevice();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            StopLookingForADevice();

            // Keeps the device locator so that searching can resume when the screen is activated
            // again.
            _bluetoothHelper.DisposeIncludingDeviceLocator(false);

            TypeExtensions.SafeDispose(ref _configManager);
        }

        private void ShowOverlay()
        {
            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));

            _isOverlayVisible = true;
        }

        private void HideOverlay()
        {
            _isOverlayVisible = false;

            if (_messenger != null)
            {
                _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
            }
        }

        #region Methods

        public void FindBluetoothDevices()
        {
            _bluetoothHelper.FindBluetoothDevices();
        }

        public void NavigateBack()
        {
            if (_messenger == null)
                return;

            _messenger.Publish(new GoBackMessage());
        }

        public void OpenLogFile()
        {
            // The callback returns the user from the log to a freshly built connection screen
            // instead of this instance.
            var datalogViewModel = new DatalogFilteredViewModel(new FilteredDatalogSettings { IsM1 = true },
                msg => msg.Publish(new ShellSetActiveItem(new BluetoothM1ConnectionViewModelFactory().GetViewModel(_bluetoothHelperFactory))));
            _messenger.Publish(new ShellSetActiveItem(datalogViewModel));
        }

        public IEnumerable<IResult> Read()
        {

            // Nothing is selected, so the coroutine ends without starting a download.
            if (SelectedDevice == null)
            {
                yield break;
            }

            // No bottle size is passed to the download routine from this screen.
            BottleSize bottleSize = null;

            var downloadRoutine = new M1LogDownloadRoutine(_bluetoothHelper.BluetoothModule, SelectedDevice.AsBtDeviceData(), _messenger, bottleSize);

            // The coroutine resumes here only after the download routine has completed.
            yield return downloadRoutine;

            // The log view opens only when the routine asks for it and at least one new record
            // arrived; otherwise the user stays on this screen.
            if (downloadRoutine.ShowLog && downloadRoutine.NewRecords.Any())
            {
                var logView = new M1LogViewModel(_messenger, downloadRoutine.NewRecords.AsEnumerable(), _principal, 
                    (msg, device) => msg.Publish(new ShellSetActiveItem(new BluetoothM1ConnectionViewModelFactory().GetViewModel(_bluetoothHelperFactory))), 
                    new IncidentReportFactory(), _bluetoothHelper.BluetoothModule);

                _messenger.Publish(new ShellSetActiveItem(logView));
            }

            yield break;
        }



        public IEnumerable<IResult> SelectOtherDevice()
        {
            return _bluetoothHelper.SelectOtherDevice();
        }

        public void StartLookingForADevice()
        {
            _bluetoothHelper.StartLookingForADevice();
        }

        public void StopLookingForADevice()
        {
            _bluetoothHelper.StopLookingForADevice();
        }

        public void SelectionChanged()
        {
        }

        public void Select(BlockableDeviceModel param)
        {
            // Blocked devices cannot be selected, and a null parameter is ignored.
            if (param == null || param.IsBlocked)
            {
                return;
            }

            // Clears every selection first so that at most one device is selected at any time.
            Devices.ForEach(item => item.IsSelected = false);
            // Because of the clear above, this always leaves the clicked device selected.
            param.IsSelected = !param.IsSelected;

            // CanRead depends on the selection and has no setter of its own, so its change is
            // raised by hand.
            NotifyOfPropertyChange(() => CanRead);
            NotifyOfPropertyChange(() => CanReadDebug);
        }

        public void SearchCompleted()
        {
            NotifyOfPropertyChange(() => CanRead);
            NotifyOfPropertyChange(() => CanReadDebug);
        }

        /// <summary>
        /// Explicit implementation so the helper can raise change notifications through the
        /// protected base method.
        /// </summary>
        void IBluetoothOwner.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// Builds a new connection view model from the service locator, used when returning from the
    /// log screens.
    /// </summary>
    public class BluetoothM1ConnectionViewModelFactory : IBluetoothConnectionViewModelFactory
    {
        public IBluetoothOwner GetViewModel(IBluetoothHelperFactory bluetoothHelperFactory)
        {
            return new BluetoothM1ConnectionViewModel(ServiceLocator.Instance.Resolve<IAppPrincipal>(), ServiceLocator.Instance.Resolve<IEventAggregator>(), bluetoothHelperFactory);
        }
    }
}
