/*
 * Runs a Bluetooth inquiry on a thread-pool thread, then queues one FindServices work item per
 * discovered device. Each item optionally keeps only devices offering an RFCOMM service with the
 * given name, adds matches to a shared list and reports them through the deviceFound callback.
 * Each finished item increments a counter under lock(this). When the counter reaches the number
 * discovered, Cleanup hands the list and any error to the completed callback, disposes the client
 * and fires Completed. Start does not recreate the client or reset that counter, so each instance
 * drives one run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using System.Threading;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace IO.Bluetooth
{
    public class Discovery
    {
        /// <summary>
        /// Called on a pool thread for each device that passes the service filter, after the device
        /// has been added to _allFoundDevices.
        /// </summary>
        private readonly Action<IBluetoothDeviceInfo> _deviceFound;
        /// <summary>
        /// Receives the shared list itself, not a copy, and _error, which is null unless discovery
        /// failed or was cancelled.
        /// </summary>
        private readonly Action<IEnumerable<IBluetoothDeviceInfo>, Exception> _completed;
        /// <summary>
        /// Null or empty disables filtering, so every discovered device is reported.
        /// </summary>
        private readonly string _serviceToFind;

        private readonly List<IBluetoothDeviceInfo> _allFoundDevices;
        private readonly BluetoothClient _client;
        private readonly ILog _logger;

        private bool _isCompleted;
        private bool _isCancelled;
        private Exception _error;

        /// <summary>
        /// Number of FindServices calls that have finished, cancelled or failed ones included;
        /// completion compares it with _amountFound.
        /// </summary>
        private int _pendingFindsCount;
        private int _amountFound;

        public Discovery(Action<IBluetoothDeviceInfo> deviceFound, Action<IEnumerable<IBluetoothDeviceInfo>, Exception> completed, string serviceToFind, ILog logger)
        {
            _logger = logger;
            _deviceFound = deviceFound;
            _completed = completed;
            _serviceToFind = serviceToFind;
            _allFoundDevices = new List<IBluetoothDeviceInfo>();
            _client = new BluetoothClient();
        }

        /// <summary>
        /// Invoked after the completed callback in Cleanup and then cleared, so it runs at most
        /// once.
        /// </summary>
        public Action Completed { get; set; }

        /// <summary>
        /// Does not report completion itself; the inquiry thread or the remaining work items reach
        /// Cleanup and pass this OperationCanceledException as the error.
        /// </summary>
        public void Cancel()
        {
            _isCancelled = true;
            _error = new OperationCanceledException();
            _client.Dispose();
        }

        public void Start(int maxDevices, bool authenticatedOnly, bool includeRemembered, bool includeUnknown, bool discoverableOnly)
        {
            _isCompleted = false;
            _isCancelled = false;
            _amountFound = 0;
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    // Blocks this pool thread until the inquiry ends; the flags are forwarded
                    // unchanged.
                    var devices = _client.DiscoverDevices(maxDevices, authenticatedOnly, includeRemembered, includeUnknown, discoverableOnly);
                    if (_isCancelled)
                    {
                        Cleanup();
                        return;
                    }

                    // Set before _isCompleted and before any item is queued, so every item
                    // compares against the final count; with 3 devices, the third increment makes
                    // 3 == 3 and triggers Cleanup.
                    _amountFound = devices.Count();

                    _isCompleted = true;
                    foreach (var device in devices)
                    {
                        _logger.InfoFormat("Device Discovered: {0} - {1}", device.DeviceName, device.DeviceAddress);
                        ThreadPool.QueueUserWorkItem(FindServices, device);
                    }

                    // With zero devices no work item is queued, so nothing else would ever call
                    // Cleanup.
                    if(_amountFound == 0)
                    {
                        _logger.InfoFormat("No Devices Discovered");
                        Cleanup();
                    }
                }
                catch (Exception ex)
                {
                    _logger.ErrorFormat("Error while performing discovery: {0}", ex);
                    // Reported through Cleanup together with whatever list exists, normally still
                    // empty.
                    _error = ex;
                    Cleanup();
                }
            });
        }

        private void FindServices(object state)
        {
            var device = state as InTheHand.Net.Sockets.BluetoothDeviceInfo;
            if (device == null)
                return;

            // A cancelled item skips the lookup but still falls through to the counter, so
            // completion still fires.
            if (!_isCancelled)
            {
                BluetoothDeviceInfo foundDevice = null;
                if (!String.IsNullOrEmpty(_serviceToFind))
                {
                    try
                    {
                        ServiceRecord[] records;
                        // Sharing lock(this) with the counter runs service queries one at a time
                        // across work items.
                        lock (this)
                        {
                            records = _isCancelled ? new ServiceRecord[0] : device.GetServiceRecords(BluetoothService.RFCommProtocol);
                        }

                        // Compares attribute 0 read in the primary language; string.Equals is
                        // ordinal and case-sensitive.
                        if (records
                            .Select(record => record.GetPrimaryMultiLanguageStringAttributeById(0))
                            .ToArray()
                            .Any(name => name.Equals(_serviceToFind)))
                        {
                            foundDevice = new BluetoothDeviceInfo(device);
                        }
                    }
                    catch { }

                    // A failed query or a thrown exception leaves foundDevice null, so the device
                    // is skipped but still counted below.
                    if (foundDevice != null)
                    {
                        lock (_allFoundDevices)
                        {
                            _allFoundDevices.Add(foundDevice);
                        }
                        _deviceFound(foundDevice);
                    }
                }
                else
                {
                    // No filter: every discovered device is wrapped and reported.
                    var newDevice = new BluetoothDeviceInfo(device);
                    lock (_allFoundDevices)
                    {
                        _allFoundDevices.Add(newDevice);
                    }
                    _deviceFound(newDevice);
                }
            }

            lock (this)
            {
                _pendingFindsCount++;
                // Cleanup runs while holding lock(this), so both completion callbacks execute
                // under it.
                if (_isCompleted && _amountFound == _pendingFindsCount)
                {
                    Cleanup();
                }
            }
        }

        private void Cleanup()
        {
            _completed(_allFoundDevices, _error);
            _client.Dispose();
            if (Completed != null)
                Completed();
            Completed = null;
        }
    }
}
