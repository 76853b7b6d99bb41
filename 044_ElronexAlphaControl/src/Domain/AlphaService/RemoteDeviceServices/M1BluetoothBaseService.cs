/*
 * Adds Bluetooth log downloads for M1 devices on top of the blockable device service. DownloadLog
 * registers a LogDownload under a new Guid, arms the shared timeout and sends a log request whose
 * requestId is that Guid's bytes. The log-info, data-block and completed replies are matched back
 * to their download by requestId. Every matched reply restarts the timeout, and if it fires, every
 * pending download fails with TimedOut and the list is cleared. Progress is derived from the log
 * size reported in the info reply, and a Passed completion joins the blocks in block-number order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Device.M1.Bt.Messages;
using Elronex.ServiceBus;
using static Caliburn.Micro.Execute;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public abstract class M1BluetoothBaseService<TModel> : BlockableDeviceServiceBase<TModel>,
        IBluetoothService<TModel>
        where TModel : BlockableDeviceModel
    {
        /// <summary>
        /// Downloads share the base class's single timer, so activity on any one download extends
        /// the wait for all of them.
        /// </summary>
        private readonly List<LogDownload> _downloads = new List<LogDownload>();

        protected M1BluetoothBaseService(IServiceBusFactory serviceBusFactory) : base(serviceBusFactory)
        {
            // Registers the message types from the assembly containing
            // M1BluetoothFindDevicesRequest with the shared Serializer, before M1 messages are
            // exchanged.
            Serializer.Instance.AppendProtoBufsFromAssembly(
                Assembly.GetAssembly(typeof(M1BluetoothFindDevicesRequest)));
        }

        ~M1BluetoothBaseService()
        {
            Dispose();
        }

        #region Public Properties

        public string RemoteNode => RemoteDeviceNode;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// ServiceBus and RemoteDeviceNode must already be set by a successful connect. The
        /// returned Guid identifies the download for CancelLogDownload and for reply matching.
        /// </summary>
        public Guid DownloadLog(IBluetoothDeviceInfo device, Action<OperationStatus, byte[]> completed,
            Action<double> progressMade)
        {
            var download = new LogDownload(completed, progressMade);
            _downloads.Add(download);

            // The timeout is armed before the request goes out, so the wait covers the time until
            // the first reply arrives.
            ArmTimeout();
            ServiceBus
                .Message
                .To(RemoteDeviceNode)
                .Send(new M1BluetoothLogRequest
                {
                    device = device.AsM1BtDevice(),
                    requestId = download.Id.ToByteArray()
                });

            return download.Id;
        }

        /// <summary>
        /// A cancel is only sent for a known download. The entry stays in the list until its
        /// completed message or a timeout removes it.
        /// </summary>
        public void CancelLogDownload(Guid taskId)
        {
            var download = FindDownload(taskId.ToByteArray());
            if (download != null)
            {
                ServiceBus
                    .Message
                    .To(RemoteDeviceNode)
                    .Send(
                        new M1BluetoothLogCancelRequest
                        {
                            requestId = taskId.ToByteArray()
                        });
            }
        }

        #endregion

        #region Methods

        protected void HandleLogInfoResponse(IMessageArgs args, M1BluetoothLogInfoResponse response)
        {
            // Left running when the requestId is unknown.
            var download = FindDownload(response.requestId);
            if (download != null)
            {
                // The wait is restarted around storing the info, which resets progress to 0 and
                // supplies the size used for every later block.
                CancelWaitForTimeout();
                download.LogInfoResponse = response;

                ArmTimeout();
            }
        }

        protected void HandleLogDataResponse(IMessageArgs args, M1BluetoothLogDataResponse response)
        {
            var download = FindDownload(response.requestId);
            if (download != null)
            {
                CancelWaitForTimeout();
                // Only blocks whose requestId matches a pending download are stored and restart
                // the timer; unmatched blocks are ignored.
                download.AddBlock(response);
                ArmTimeout();
            }
        }

        protected void HandleCompletedResponse(IMessageArgs args, M1BluetoothLogCompleted response)
        {
            var download = FindDownload(response.requestId);
            if (download != null)
            {
                CancelWaitForTimeout();
                // The caller is notified first and the entry removed afterwards. If no downloads
                // remain, the timer is left stopped.
                download.Completed(response);
                _downloads.Remove(download);
                if (_downloads.Count > 0)
                {
                    ArmTimeout();
                }
            }
        }

        private void ArmTimeout()
        {
            CancelWaitForTimeout();
            AsyncWaitForTimeout(
                () =>
                {
                    // The loop iterates over a copy, so changes made to the list during a callback
                    // cannot break it.
                    foreach (var pending in _downloads.ToList())
                    {
                        pending.DownloadFailed(OperationStatus.TimedOut);
                    }
                    _downloads.Clear();
                });
        }

        private LogDownload FindDownload(byte[] guidBytes)
        {
            // The Guid constructor throws unless the array holds exactly 16 bytes.
            var remoteGuid = new Guid(guidBytes);
            return _downloads.FirstOrDefault(t => t.Id == remoteGuid);
        }

        #endregion

        #region Nested Classes

        private class LogDownload
        {
            #region Fields

            private readonly Action<OperationStatus, byte[]> _completedAction;

            private readonly Action<double> _progressMadeAction;

            private M1BluetoothLogInfoResponse _logInfoResponse;

            #endregion

            #region Properties

            public Guid Id { get; private set; }

            public M1BluetoothLogInfoResponse LogInfoResponse
            {
                get { return _logInfoResponse; }
                set
                {
                    _logInfoResponse = value;
                    _progressMadeAction(0);
                }
            }

            #endregion


            /// <summary>
            /// Keyed by block number, so a repeated block replaces the earlier one and blocks are
            /// written in ascending order.
            /// </summary>
            private readonly SortedDictionary<uint, byte[]> _blocks = new SortedDictionary<uint, byte[]>();

            #region Constructors and Destructors

            public LogDownload(Action<OperationStatus, byte[]> completedAction, Action<double> progressMade)
            {
                Id = Guid.NewGuid();
                _completedAction = completedAction;
                _progressMadeAction = progressMade;
            }

            #endregion

            #region Public Methods and Operators

            public void DownloadFailed(OperationStatus status)
            {
                _completedAction(status, null);
            }

            public void AddBlock(M1BluetoothLogDataResponse dataBlock)
            {
                _blocks[dataBlock.dataBlock] = dataBlock.data;
                // Computes the block count as the size divided into blocks of 200, rounded up. For
                // example, size 450 gives 2 plus 1 for the remainder of 50, so 3 blocks, and 2
                // stored blocks then report 0.667; size 400 gives exactly 2. This needs the info
                // reply to have arrived before any block.
                var totalBlocks = LogInfoResponse.size/200 + (LogInfoResponse.size%200 > 0u ? 1 : 0);
                _progressMadeAction(_blocks.Count/(double) totalBlocks);
            }

            public void Completed(M1BluetoothLogCompleted completed)
            {
                using (var stream = new MemoryStream())
                {
                    // For any status other than Passed, the caller gets an empty array, not null.
                    if (completed.status.AsOperationStatus() == OperationStatus.Passed)
                    {
                        foreach (var block in _blocks)
                        {
                            stream.Write(block.Value, 0, block.Value.Length);
                        }
                    }

                    _completedAction(completed.status.AsOperationStatus(), stream.ToArray());
                }
            }

            #endregion
        }

        #endregion
    }
}
