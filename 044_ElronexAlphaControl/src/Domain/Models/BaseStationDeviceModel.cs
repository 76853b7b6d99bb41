/*
 * Mirrors a BaseStationDevice for data binding. Every setter returns early when the new value
 * equals the stored one, so a change notice is raised only on a real change. Copy pushes each
 * source value through those setters, so a model can be refreshed in place from a newer device
 * snapshot while bindings update only for what differed. The source constructor runs the default
 * one first, then calls Copy.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Infrastructure.AlphaService.BaseStation;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.Library.Extensions;
using System.Linq;

namespace Elronex.AlphaControl.Domain.Models
{
    public class BaseStationDeviceModel : PropertyChangedBase
    {
        private Guid _id;
        private string _name;
        private string _node;
        private string _networkNode;
        private DateTime _discovered;
        private int _power;
        private string _serial;
        private string _usbSerial;
        private Version _firmwareVersion;
        private bool _isPowerLost;
        private AlphaBaseDeviceType _deviceType;

        public BaseStationDeviceModel()
        {
            // Starts as version 0.0, so FirmwareVersion is non-null before any Copy.
            _firmwareVersion = new Version();
        }

        public BaseStationDeviceModel(BaseStationDevice sourceDevice)
            : this()
        {
            Copy(sourceDevice);
        }

        public Guid Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                {
                    return;
                }

                _id = value;
                NotifyOfPropertyChange(() => Id);
            }
        }

        public string Serial
        {
            get { return _serial; }
            set
            {
                // String comparisons in these setters use ordinal value equality, so the same text
                // in a new string instance raises no notice.
                if (_serial == value)
                {
                    return;
                }

                _serial = value;
                NotifyOfPropertyChange(() => Serial);
            }
        }

        public string UsbSerial
        {
            get { return _usbSerial; }
            set
            {
                if (_usbSerial == value)
                {
                    return;
                }

                _usbSerial = value;
                NotifyOfPropertyChange(() => UsbSerial);
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                {
                    return;
                }

                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public Version FirmwareVersion
        {
            get { return _firmwareVersion; }
            set
            {
                // Version overloads == to compare components, so an equal new instance built in
                // Copy raises no notice; a null and a non-null version count as different.
                if (_firmwareVersion == value)
                {
                    return;
                }

                _firmwareVersion = value;
                NotifyOfPropertyChange(() => FirmwareVersion);
            }
        }

        public bool IsPowerLost
        {
            get { return _isPowerLost; }
            set
            {
                if (_isPowerLost == value)
                {
                    return;
                }

                _isPowerLost = value;
                NotifyOfPropertyChange(() => IsPowerLost);
            }
        }

        public int Power
        {
            get { return _power; }
            set
            {
                if (_power == value)
                {
                    return;
                }

                _power = value;
                NotifyOfPropertyChange(() => Power);
            }
        }

        public string Node
        {
            get { return _node; }
            set
            {
                if (_node == value)
                {
                    return;
                }

                _node = value;
                NotifyOfPropertyChange(() => Node);
            }
        }

        public string NetworkNode
        {
            get { return _networkNode; }
            set
            {
                if (_networkNode == value)
                {
                    return;
                }

                _networkNode = value;
                NotifyOfPropertyChange(() => NetworkNode);
            }
        }

        public AlphaBaseDeviceType DeviceType
        {
            get { return _deviceType; }
            set
            {
                if (_deviceType == value)
                {
                    return;
                }

                _deviceType = value;
                NotifyOfPropertyChange(() => DeviceType);
            }
        }

        public DateTime Discovered
        {
            get { return _discovered; }
            set
            {
                // DateTime equality compares ticks only, so the same ticks with a different Kind
                // count as unchanged.
                if (_discovered == value)
                {
                    return;
                }

                _discovered = value;
                NotifyOfPropertyChange(() => Discovered);
            }
        }

        public override string ToString()
        {
            // Gives text such as "Base:123 [7]" for Name "Base", UsbSerial "123" and Node "7";
            // null parts print as empty.
            return string.Format("{0}:{1} [{2}]", Name, UsbSerial, Node);
        }

        /// <summary>
        /// A null sourceDevice throws at the first line, before any property is changed.
        /// </summary>
        public void Copy(BaseStationDevice sourceDevice)
        {
            Id = sourceDevice.Id;
            Name = sourceDevice.Name;
            Serial = sourceDevice.Serial;
            UsbSerial = sourceDevice.UsbSerial;
            FirmwareVersion = new Version(sourceDevice.FirmwareVersion.Major, sourceDevice.FirmwareVersion.Minor);
            IsPowerLost = sourceDevice.IsPowerLost;
            Power = sourceDevice.Power;
            Node = sourceDevice.Node;
            NetworkNode = sourceDevice.NetworkNode;
            Discovered = sourceDevice.Discovered;

            // The source id is matched against the integer value of each AlphaBaseDeviceType
            // member, and an id with no matching member gives Unknown.
            var enumValues = EnumExtensions.Values<AlphaBaseDeviceType>().ToList();
            DeviceType = enumValues.Any(t => (int)t == sourceDevice.DeviceTypeId)
                ? enumValues.First(t => (int)t == sourceDevice.DeviceTypeId)
                : AlphaBaseDeviceType.Unknown;
        }
    }
}
