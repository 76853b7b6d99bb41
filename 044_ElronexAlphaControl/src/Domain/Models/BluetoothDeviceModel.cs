/*
 * Wraps a Bluetooth device from the service layer as a bindable model. The constructor that takes
 * a source device hands it to the base class, and Copy later refreshes the same instance from a
 * newer source. Identity, name and both address forms are kept in fields whose setters raise
 * change notifications only when the value actually differs, so repeating Copy with unchanged data
 * raises no notifications.
 */
using System;
using Elronex.AlphaControl.Infrastructure.AlphaService;

namespace Elronex.AlphaControl.Domain.Models
{
    public class BluetoothDeviceModel : BlockableDeviceModel, IBluetoothDeviceModel
    {
        private Guid _id;
        private string _name;
        private string _address;
        private long _addressAsLong;

        public BluetoothDeviceModel()
        {
        }

        public BluetoothDeviceModel(IScbaBluetoothDevice sourceDevice) : base(sourceDevice)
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

        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyOfPropertyChange(() => Name);
                }
            }
        }

        /// <summary>
        /// MAC address
        /// </summary>
        public string Address
        {
            get => _address;
            set
            {
                if (_address != value)
                {
                    _address = value;
                    NotifyOfPropertyChange(() => Address);
                }
            }
        }

        /// <summary>
        /// May contain the address of the device formatted as an integer.
        /// </summary>
        public long AddressAsLong
        {
            get => _addressAsLong;
            set
            {
                if (_addressAsLong != value)
                {
                    _addressAsLong = value;
                    NotifyOfPropertyChange(() => AddressAsLong);
                }
            }
        }

        /// <summary>
        /// Two models match only when other is a BluetoothDeviceModel, or derives from it, and the
        /// Guids are equal; null or any other blockable type gives false.
        /// </summary>
        public override bool IdEquals(BlockableDeviceModel other)
        {
            return (other as BluetoothDeviceModel) is not null && Id == ((BluetoothDeviceModel)other).Id;
        }

        public override string ToString()
        {
            return $"Bluetooth device:{Name} - {Id} [{Node}]";
        }

        /// <summary>
        /// A generic source is routed to the typed overload when it is a Bluetooth device, so the
        /// Bluetooth fields are refreshed as well; any other source updates only the base state.
        /// </summary>
        public override void Copy(IBlockableDevice sourceDevice)
        {
            if (sourceDevice is not IScbaBluetoothDevice sourceBluetoothDevice)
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
        /// A null source is ignored. Base state is copied first, then the four Bluetooth values go
        /// through their setters, so only the values that changed raise a notification.
        /// </summary>
        public void Copy(IScbaBluetoothDevice sourceDevice)
        {
            if (sourceDevice is null)
                return;

            base.Copy(sourceDevice);
            Id = sourceDevice.Id;
            Name = sourceDevice.Name;
            Address = sourceDevice.Address;
            AddressAsLong = sourceDevice.AddressAsLong;
        }
    }
}
