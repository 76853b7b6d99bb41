/*
 * Presents one base station device for display. It derives a short base ID from the device serial
 * and firmware, and resolves a readable computer name for the node the device is attached to. Both
 * name properties take the first segment of Device.Node. They treat that segment as the local
 * machine when the network service or a loopback alias says so, and otherwise look it up among the
 * currently active peer nodes. Each name is cached once it resolves to a non-null value; while the
 * peer is not active, the lookup repeats on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Networking.Peer;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Application.ViewModels.BaseStations
{
    public class BaseStationDeviceViewModel : ViewModelBase, IBaseStationDeviceViewModel
    {
        /// <summary>
        /// Cached results of the two name lookups; null means not yet resolved, so the next read
        /// looks the node up again.
        /// </summary>
        private string _originalComputerName;
        private string _localComputerName;
        private bool _isMonitoredInTelemetry;

        public BaseStationDeviceViewModel(BaseStationDeviceModel device)
        {
            Device = device;
        }

        public BaseStationDeviceModel Device
        {
            get;
            private set;
        }

        public string BaseId
        {
            get
            {
                // Serials shorter than two characters yield an empty ID, which also keeps the
                // two-character Substring below in range.
                if (Device.Serial.Length < 2)
                    return string.Empty;

                // Older devices show only the last two serial characters, so serial 123456 gives
                // 56. Newer ones show the serial left-padded with zeros to six characters, so 4711
                // gives 004711, and a serial of six or more characters is returned unchanged.
                if (Device.DeviceType == AlphaBaseDeviceType.GlobalCommunicationServerRevision001 || Device.FirmwareVersion < new Version(1, 18))
                {
                    return Device.Serial.Substring(Device.Serial.Length - 2, 2);
                }
                
                var paddedSerial = Device.Serial;
                
                while (paddedSerial.Length < 6)
                    paddedSerial = "0" + paddedSerial;

                return paddedSerial;
            }
        }

        public string ComputerName
        {
            get
            {
                if (_localComputerName == null)
                {
                    var endpointName = ServiceBusEndPointNameHelper.Split(Device.Node).First();
                    if (IsLocalNode(endpointName) || IsLocalhost(endpointName))
                    {
                        // The cached readable machine name is invalidated first so a renamed local
                        // machine is picked up; an empty readable name falls back to the plain
                        // machine name.
                        AlphaPersonalNetworkSettings.InvalidateHumanReadableMachineName();
                        _localComputerName = IoC.Get<IAlphaPersonalNetworkService>().LocalHumanReadableMachineName;
                        if (string.IsNullOrWhiteSpace(_localComputerName))
                            _localComputerName = IoC.Get<IAlphaPersonalNetworkService>().LocalMachineName;
                    }
                    else
                    {
                        IMonitoredNode node;
                        if (IoC.Get<IAlphaPersonalNetworkService>().PeerNodeMonitor.ActiveNodes.TryGetValue(endpointName, out node))
                        {

                            // A blank display name falls back to the original node name; if the
                            // peer is not among the active nodes, the field stays null.
                            _localComputerName = string.IsNullOrWhiteSpace(node.Node.display_name)
                                                   ? OriginalComputerName
                                                   : node.Node.display_name.Trim();
                        }
                            
                    }
                    
                }

                return _localComputerName;
            }
            set
            {
                if (_localComputerName != value)
                {
                    // Blank input is stored as null, so the next read derives the name again from
                    // the network instead of showing an empty name.
                    _localComputerName = string.IsNullOrWhiteSpace(value) ? null : value;
                    NotifyOfPropertyChange(() => ComputerName);
                }
            }
        }

        public string OriginalComputerName
        {
            get
            {
                if (_originalComputerName == null)
                {
                    var endpointName = ServiceBusEndPointNameHelper.Split(Device.Node).First();
                    if (IsLocalNode(endpointName) || IsLocalhost(endpointName))
                    {
                        _originalComputerName = IoC.Get<IAlphaPersonalNetworkService>().LocalMachineName;
                    }
                    else
                    {
                        IMonitoredNode node;
                        if (IoC.Get<IAlphaPersonalNetworkService>().PeerNodeMonitor.ActiveNodes.TryGetValue(endpointName, out node))
                        {
                            // Prefers the node name and falls back to the machine name, both
                            // trimmed; unlike ComputerName this ignores any display name.
                            _originalComputerName = string.IsNullOrWhiteSpace(node.Node.node_name)
                                                   ? node.Node.machine_name.Trim()
                                                   : node.Node.node_name.Trim();
                        }
                    }
                }
                return _originalComputerName;
            }
        }

        public bool IsMonitoredInTelemetry
        {
            get => _isMonitoredInTelemetry;
            set
            {
                _isMonitoredInTelemetry = value;
                NotifyOfPropertyChange(() => IsMonitoredInTelemetry);
            }
        }

        private bool IsLocalNode(string value)
        {
            return IoC.Get<IAlphaPersonalNetworkService>().IsLocalNode(value);
        }

        private bool IsLocalhost(string value)
        {
            // Matches the three loopback aliases case-insensitively, so LOCALHOST also counts as
            // local.
            return new List<string>() { "localhost", "127.0.0.1", "loopback" }.Contains(value, StringComparer.OrdinalIgnoreCase);
        }
    }
}
