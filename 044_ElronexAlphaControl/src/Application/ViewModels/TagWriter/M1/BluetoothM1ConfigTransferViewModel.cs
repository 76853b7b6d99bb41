/*
 * Runs the M1 configuration transfer over Bluetooth: it reads the configuration from a source
 * device and writes it to target devices. ReadConfigDataFromSource must succeed before any write,
 * because WriteConfigDataToTarget sends the configuration saved by the last successful read. Both
 * go through SendToDevice in the base class and report success to the caller as a bool.
 */
using System;
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    /// <summary>
    /// Screen of the M1 configuration transfer: the wizard reads the configuration of a source device and
    /// writes it to target devices, both through the Bluetooth module as the M1 configuration screen does.
    /// </summary>
    public class BluetoothM1ConfigTransferViewModel : BluetoothM1WizardViewModelBase<IM1ConfigTransferMainViewModel>, IConfigTransferOwner
    {
        /// <summary>
        /// The response of the last successful read; null until one succeeds.
        /// </summary>
        private M1BluetoothConfigResponse _sourceConfig;

        [ImportingConstructor]
        public BluetoothM1ConfigTransferViewModel(IServiceLocator serviceLocator, IBluetoothHelperFactory bluetoothHelperFactory)
            : base(serviceLocator, bluetoothHelperFactory)
        {
        }

        /// <summary>
        /// Exposes the base class's wizard under the name the transfer view binds to.
        /// </summary>
        public IM1ConfigTransferMainViewModel ConfigTransferViewModel => WizardViewModel;

        public void ReadConfigDataFromSource(BlockableDeviceModel device, Action<bool> callback)
        {
            var source = device as BluetoothDeviceModel;
            // A device that is not a Bluetooth device fails at once, with nothing sent.
            if (source == null)
            {
                callback(false);
                return;
            }

            // The two lambdas let SendToDevice read the response's status and error text.
            SendToDevice<M1BluetoothConfigResponse>(new M1BluetoothConfigRequest { device = ToM1Device(source) },
                r => r.status.AsOperationStatus(), r => r.errorMessage,
                result =>
                {
                    // A failed read leaves the earlier configuration in place. Example: source A
                    // reads well and then source B fails; writes still send A's configuration.
                    _sourceConfig = result ?? _sourceConfig;
                    callback(result != null);
                });
        }

        public void WriteConfigDataToTarget(BlockableDeviceModel device, Action<bool> callback)
        {
            var target = device as BluetoothDeviceModel;
            // Fails without sending if the target is not a Bluetooth device or no source
            // configuration has been read yet.
            if (target == null || _sourceConfig == null)
            {
                callback(false);
                return;
            }

            // Only the serialized configuration and the system pressure alarm come from the
            // source; the device field names the target.
            var request = new M1BluetoothWriteConfigRequest
            {
                device = ToM1Device(target),
                serializedConfigProto = _sourceConfig.serializedConfigProto,
                hoursUnderPressure = -1, // ignored by the device, but the request requires it
                systemPressureAlarm = _sourceConfig.systemPressureAlarm
            };
            // The write response itself is not kept; only whether it passed reaches the callback.
            SendToDevice<M1BluetoothWriteConfigResponse>(request,
                r => r.status.AsOperationStatus(), r => r.errorMessage,
                result => callback(result != null));
        }
    }
}
