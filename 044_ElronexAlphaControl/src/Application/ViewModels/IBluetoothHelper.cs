using System.Collections.Generic;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using NLog;
using System;
using Elronex.AlphaControl.Infrastructure.AlphaService;

namespace Elronex.AlphaControl.Application.ViewModels
{
    /// <summary>
    /// Objects supporting this interface own a BluetoothHelper instance.
    /// </summary>
    public interface IBluetoothOwner
    {
        /// <summary>
        /// Lets the helper raise change notifications for owner properties it updates, such as
        /// Devices or HasDevices.
        /// </summary>
        void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property);

        void StartLookingForADevice();

        void StopLookingForADevice();

        void FindBluetoothDevices();

        /// <summary>
        /// Returns Caliburn.Micro results so the owner can run the reselection as a coroutine.
        /// </summary>
        IEnumerable<IResult> SelectOtherDevice();

        void Select(BlockableDeviceModel param);

        void SelectionChanged();

        BluetoothModuleModel ConnectedModule { get; }

        BluetoothDeviceModel SelectedDevice { get; set; }

        IObservableCollection<BlockableDeviceModel> Devices { get; } 

        bool HasDevices { get; }
        
        /// <summary>
        /// Called back by the helper once a device search has finished.
        /// </summary>
        void SearchCompleted();
    }

    /// <summary>
    /// Supplies instances of IBluetoothHelper.
    /// </summary>
    public interface IBluetoothHelperFactory
    {
        /// <summary>
        /// Each owner gets its own helper bound to the given logger and messenger.
        /// </summary>
        IBluetoothHelper GetBluetoothHelper(IBluetoothOwner owner, Logger logger, IEventAggregator messenger);
    }
    /// <summary>
    /// Provides M1/G1 agnostic BT stuff to the view model.
    /// </summary>
    public interface IBluetoothHelper : IDisposable
    {
        /// <summary>
        /// Gets the bluetooth module that is used for looking up devices and connecting to one of them.
        /// </summary>
        IBluetoothModuleDeviceService BluetoothModule { get; set; }

        /// <summary>
        /// Returns the bluetooth module that is connected to the currently selected device.
        /// </summary>
        BluetoothModuleModel ConnectedModule { get; }
        
        /// <summary>
        /// Gets the list of bluetooth devices/modules that are found during a network lookup.
        /// </summary>
         IObservableCollection<BlockableDeviceModel> Devices { get; set; }

        /// <summary>
        /// Returns a bool representing if any devices were found on the network this time.
        /// </summary>
        bool HasDevices { get; set; }
        
        /// <summary>
        /// Gets or sets the bluetooth device the program should be connecting to.
        /// </summary>
        BluetoothDeviceModel SelectedDevice { get; set; }

        /// <summary>
        /// Handles devices that dropped out of the lookup so they can leave the Devices list.
        /// </summary>
        void DevicesLost(IEnumerable<IBlockableDevice> blockableDevices);

        /// <summary>
        /// Passing false disposes the helper but leaves the device locator running for another
        /// user.
        /// </summary>
        void DisposeIncludingDeviceLocator(bool disposeDeviceLocator);

        void FindBluetoothDevices();

        /// <summary>
        /// Restricts the lookup to devices offering the named service.
        /// </summary>
        void FindBluetoothDevices(string ServiceName);

        IEnumerable<IResult> SelectOtherDevice();

        void StartLookingForADevice();

        void StopLookingForADevice();
    }
}
