/*
 * Wraps a Bluetooth module from the service layer as a bindable model whose only own state is its
 * Guid; everything else, Node included, comes from the base class. Copy refreshes an existing
 * instance and takes the typed path when the source is a module.
 */
using System;
using Elronex.AlphaControl.Infrastructure.AlphaService;

namespace Elronex.AlphaControl.Domain.Models
{
    public class BluetoothModuleModel : BlockableDeviceModel, IBluetoothModuleModel
    {
        private Guid _id;

        public BluetoothModuleModel()
        {
        }

        public BluetoothModuleModel(IScbaBluetoothModule sourceDevice) : base(sourceDevice)
        {
        }

        public Guid Id
        {
            get => _id;
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyOfPropertyChange(() => Id);
                }
            }
        }

        /// <summary>
        /// True only for another BluetoothModuleModel with the same Id, so a BluetoothDeviceModel
        /// with an equal Guid still does not match.
        /// </summary>
        public override bool IdEquals(BlockableDeviceModel other)
        {
            return (other as BluetoothModuleModel) is not null && Id == ((BluetoothModuleModel)other).Id;
        }

        public override string ToString()
        {
            return $"Bluetooth device: {Id} [{Node}]";
        }

        public override void Copy(IBlockableDevice sourceDevice)
        {
            if (sourceDevice is not IScbaBluetoothModule sourceBluetoothDevice)
            {
                // Base class should default to calling this method if source device is plain IBlockableDevice.
                base.Copy(sourceDevice);
            }
            else
            {
                Copy(sourceBluetoothDevice);
            }
        }

        /// <summary>
        /// Null is ignored; otherwise the base state is copied before the Id.
        /// </summary>
        public void Copy(IScbaBluetoothModule sourceDevice)
        {
            if (sourceDevice is null)
                return;

            base.Copy(sourceDevice);
            Id = sourceDevice.Id;
        }
    }
}
