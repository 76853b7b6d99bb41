/*
 * Adds Bluetooth log downloads for G1 devices on top of the blockable device service. DownloadLog
 * registers a LogDownload under a new Guid, arms the shared timeout and sends a log request whose
 * requestId holds that Guid's bytes. The table-of-contents, page and completed replies are routed
 * back by requestId through handlers that a subclass subscribes. Every matched reply restarts the
 * timeout. If the timeout fires, every pending download fails with TimedOut and the list is
 * emptied. LogDownload collects pages by page number and, on a Passed completion, joins them into
 * the byte array handed to the caller.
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
using Elronex.Device.G1.Bt.Messages;
using Elronex.ServiceBus;
using static Caliburn.Micro.Execute;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public abstract class G1BluetoothBaseService<TModel> : BlockableDeviceServiceBase<TModel>,
        IBluetoothService<TModel>
        where TModel : BlockableDeviceModel
    {
        /// <summary>
        /// All pending downloads share the base class's single timer, so a reply for any one of
        /// them keeps every one of them alive.
        /// </summary>
        private readonly List<LogDownload> _downloads = new List<LogDownload>();

        protected G1BluetoothBaseService(IServiceBusFactory serviceBusFactory) : base(serviceBusFactory)
        {
            // Registers the message types from the assembly that contains
            // G1BluetoothFindDevicesRequest with the shared Serializer, before any G1 message is
            // sent or received.
            Serializer.Instance.AppendProtoBufsFromAssembly(
                Assembly.GetAssembly(typeof(G1BluetoothFindDevicesRequest)));
        }

        ~G1BluetoothBaseService()
        {
            Dispose();
        }

        #region Public Properties

        /// <summary>
        /// This value is copied into SkipSetTime on each log request sent afterwards.
        /// </summary>
        public bool DontSetTime { get; set; }

        public string RemoteNode => RemoteDeviceNode;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The connection must already exist, because ServiceBus and RemoteDeviceNode are used
        /// here. The returned Guid is the key that CancelLogDownload and the reply handlers use.
        /// </summary>
        public Guid DownloadLog(IBluetoothDeviceInfo device, Action<OperationStatus, byte[]> completed,
            Action<double> progressMade)
        {
            var download = new LogDownload(completed, progressMade);
            _downloads.Add(download);

            ArmTimeout();
            ServiceBus.Message.To(RemoteDeviceNode)
                .Send(new G1BluetoothLogRequest
                {
                    device = device.AsG1BtDevice(),
                    SkipSetTime = DontSetTime,
                    requestId = download.Id.ToByteArray()
                });

            return download.Id;
        }

        /// <summary>
        /// A cancel is sent only for a known download, and the download is not removed here. It
        /// leaves the list on its completed message or on a timeout.
        /// </summary>
        public void CancelLogDownload(Guid taskId)
        {
            var download = FindDownload(taskId.ToByteArray());
            if (download != null)
            {
                ServiceBus.Message.To(RemoteDeviceNode)
                    .Send(
                        new G1BluetoothLogCancelRequest
                        {
                            requestId = taskId.ToByteArray()
                        });
            }
        }

        #endregion

        #region Methods

        protected void HandleToCResponse(IMessageArgs args, G1BluetoothLogToCResponse response)
        {
            // Left running when the requestId is unknown.
            var download = FindDownload(response.requestId);
            if (download != null)
            {
                // The timeout is stopped before the table of contents is stored, and re-armed
                // afterwards to wait for the pages.
                CancelWaitForTimeout();
                download.ToCResponse = response;

                ArmTimeout();
            }
        }

        protected void HandlePageResponse(IMessageArgs args, G1BluetoothLogPageResponse response)
        {
            var download = FindDownload(response.requestId);
            if (download != null)
            {
                CancelWaitForTimeout();
                // Pages are matched only by requestId. A page for an unknown id is ignored and
                // does not restart the timer.
                download.AddPage(response);
                ArmTimeout();
            }
        }

        protected void HandleCompletedResponse(IMessageArgs args, G1BluetoothLogCompleted response)
        {
            var download = FindDownload(response.requestId);
            if (download != null)
            {
                CancelWaitForTimeout();
                // The caller is notified before the download is removed. The timer is re-armed
                // only while other downloads remain; otherwise it stays stopped and State reads
                // Idle.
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
                    // The loop iterates over a copy of the list, so changes made to the list
                    // during a callback cannot break it.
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

            private G1BluetoothLogToCResponse _toCResponse;

            #endregion

            #region Properties

            public Guid Id { get; private set; }

            public G1BluetoothLogToCResponse ToCResponse
            {
                get { return _toCResponse; }
                set
                {
                    _toCResponse = value;
                    // Receiving the table of contents resets the reported progress to 0.
                    _progressMadeAction(0);
                }
            }

            #endregion


            /// <summary>
            /// Keyed by page number, so a repeated page overwrites the earlier one and output
            /// follows ascending page order whatever the arrival order.
            /// </summary>
            private readonly SortedDictionary<uint, byte[]> _pages = new SortedDictionary<uint, byte[]>();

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

            public void AddPage(G1BluetoothLogPageResponse page)
            {
                _pages[page.pageNumber] = page.data;
                // Progress is the number of distinct pages over numberOfPages; for example, 3 of 8
                // pages gives 0.375. This reads ToCResponse, so it depends on the table of
                // contents having arrived first.
                _progressMadeAction(_pages.Count/(double) ToCResponse.numberOfPages);
            }

            public void Completed(G1BluetoothLogCompleted completed)
            {
                using (var stream = new MemoryStream())
                {
                    // For any status other than Passed, the stream stays empty, so the caller
                    // receives an empty array rather than null.
                    if (completed.status.AsOperationStatus() == OperationStatus.Passed)
                    {
                        foreach (var page in _pages)
                        {
                            stream.Write(page.Value, 0, page.Value.Length);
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
