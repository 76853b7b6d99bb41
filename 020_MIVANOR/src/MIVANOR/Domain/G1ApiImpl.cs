/*
 * Implements the device command set on top of G1Base's blocking request/reply link. Each command
 * packs a protobuf message, or an empty frame, with a message type and a GET or SET verb through
 * MessageHelper. It sends the frame with QueryDevice, takes the single LinkMessage in the reply,
 * and lets ParseQuery turn it into a ResponseCode and a parsed payload. Log download first reads
 * the table of contents. Then, for each valid cell address, it pulls blockSize bytes in
 * consecutive chunk requests and concatenates them, optionally passing the result to
 * G1RecordProcessor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MIVANOR.Datalog;
using MIVANOR.Datalog.Legacy;
using IO.Bluetooth;
using log4net;
using Elronex.Domain;
using ELRONEX;
using ELRONEX.Messaging;
using ELRONEX.Scba.G1;
using VarintEncodingBase;

namespace MIVANOR.Domain
{
    public class G1ApiImpl : G1Base, IG1Api
    {
        private readonly MessageHelper _messageHelper = new MessageHelper();
        /// <summary>
        /// Pause in milliseconds between table-of-contents entries. Only GetAuditTrail uses it; the
        /// other download paths sleep a fixed 50 ms.
        /// </summary>
        private readonly int _turnaround;

        public G1ApiImpl(ILog logger, IBluetoothDevice bluetoothLink, IStreamParser parser, int retries = 3,
            int timeout = 2000, int turnaround = 100) : base(bluetoothLink, parser, logger, retries, timeout)
        {
            _turnaround = turnaround;
        }

        /// <summary>
        /// Exposes the base class's protected connection state as part of the public API.
        /// </summary>
        public bool Connected => base.Connected;

        /// <summary>
        /// Sends the message with the SET verb and reads the reply as a simple result. ParseQuery
        /// handles SIMPLE_RESULT before matching the requested type, so the device outcome arrives
        /// in the ResponseCode and the Result slot comes back null. Any other reply type throws
        /// UnexpectedMessageException.
        /// </summary>
        private Tuple<ResponseCode, Result, QueryResult> ReSTSetTemplate<T>(T protoBuffer,
            IOLinkMessageType setType) where T : Message
        {
            var messageAndQueryResultTp = ExecuteQuery(_messageHelper.PackFrame(protoBuffer, (ushort) setType,
                IOLinkRestType.SET));
            var responseCode_CastFrom_Message =
                ParseQuery(messageAndQueryResultTp.Item1, IOLinkMessageType.SIMPLE_RESULT, Result.ParseResult);
            return new Tuple<ResponseCode, Result, QueryResult>(
                responseCode_CastFrom_Message.Item1, responseCode_CastFrom_Message.Item2,
                messageAndQueryResultTp.Item2);
        }

        /// <summary>
        /// QueryDevice throws when every attempt times out, so a returned result normally carries a
        /// frame. MessageList yields exactly one message, so First takes that one.
        /// </summary>
        private Tuple<LinkMessage, QueryResult> ExecuteQuery(byte[] request)
        {
            var queryResult = QueryDevice(request);
            var data = queryResult.GetData();
            LinkMessage message = null;
            if (data != null)
            {
                message = data.MessageList().First();
            }

            return new Tuple<LinkMessage, QueryResult>(message, queryResult);
        }

        /// <summary>
        /// Matches the static Parse methods of the protobuf types, which read a message from a
        /// slice of a buffer.
        /// </summary>
        private delegate T ProtoParse<out T>(byte[] buffer, int startIndex, int length) where T : Message;

        /// <summary>
        /// A SIMPLE_RESULT reply yields its outcome and a null payload; the expected type yields
        /// Ack with the parsed payload; any other type throws.
        /// </summary>
        private static Tuple<ResponseCode, T> ParseQuery<T>(LinkMessage message, IOLinkMessageType linkMessageId,
            ProtoParse<T> parser) where T : Message
        {
            // Starts as Ack so that a reply of the expected type reports success without carrying
            // its own outcome.
            var response = new ResponseCode();
            // ReSharper disable once JoinDeclarationAndInitializer
            T data;
            data = null;
            if (message.TypeId == IOLinkMessageType.SIMPLE_RESULT)
            {
                // The result's outcome value is cast straight onto CodeId, so it relies on 0
                // meaning Nack and 1 meaning Ack.
                response = new ResponseCode((ResponseCode.CodeId) Result.ParseResult(message.MessageData, 0, message.MessageData.Length)
                    .outcome);
            }
            else if (message.TypeId == linkMessageId)
            {
                data = parser(message.MessageData, 0, message.MessageData.Length);
            }
            else
            {
                throw new UnexpectedMessageException(message);
            }

            return new Tuple<ResponseCode, T>(response, data);
        }

        /// <summary>
        /// Sends an empty GET frame for the type and expects either that same type back or a simple
        /// result. The raw reply message is returned alongside the parsed payload.
        /// </summary>
        private Tuple<ResponseCode, LinkMessage, QueryResult, T> ReSTGetTemplate<T>(IOLinkMessageType getType,
            ProtoParse<T> parser) where T : Message
        {
            var packedBytes = _messageHelper.PackEmptyFrame((ushort) getType, IOLinkRestType.GET);
            var messageAndQueryResultTp = ExecuteQuery(packedBytes);
            var responseCode_CastFrom_Message = ParseQuery(messageAndQueryResultTp.Item1, getType, parser);
            return new Tuple<ResponseCode, LinkMessage, QueryResult, T>(
                responseCode_CastFrom_Message.Item1, messageAndQueryResultTp.Item1,
                messageAndQueryResultTp.Item2, responseCode_CastFrom_Message.Item2);
        }

        /// <summary>
        /// Works like the GET template, but sends a request message as the frame body for queries
        /// that need arguments.
        /// </summary>
        private Tuple<ResponseCode, QueryResult, T> ReSTGetParameteredTemplate<T>(Message queryParameter,
            IOLinkMessageType getType,
            ProtoParse<T> parser) where T : Message
        {
            var packedBytes = _messageHelper.PackFrame(queryParameter, (ushort) getType, IOLinkRestType.GET);
            var messageAndQueryResultTp = ExecuteQuery(packedBytes);
            var responseCode_CastFrom_Message = ParseQuery(messageAndQueryResultTp.Item1, getType, parser);
            return new Tuple<ResponseCode, QueryResult, T>(responseCode_CastFrom_Message.Item1,
                messageAndQueryResultTp.Item2, responseCode_CastFrom_Message.Item2);
        }

        /// <summary>
        /// Runs the same exchange as the parameterised GET. Any exception from packing, the query
        /// (including a retry timeout) or parsing becomes a false flag with every other item null.
        /// GetLogBlock relies on this to retry a chunk instead of aborting.
        /// </summary>
        private Tuple<bool, ResponseCode, QueryResult, T> TryReSTGetParameteredTemplate<T>(Message queryParameter,
            IOLinkMessageType getType,
            ProtoParse<T> parser) where T : Message
        {
            try
            {
                var packedBytes = _messageHelper.PackFrame(queryParameter, (ushort) getType, IOLinkRestType.GET);
                var messageAndQueryResultTp = ExecuteQuery(packedBytes);
                var responseCode_CastFrom_Message = ParseQuery(messageAndQueryResultTp.Item1, getType, parser);
                return new Tuple<bool, ResponseCode, QueryResult, T>(true, responseCode_CastFrom_Message.Item1,
                    messageAndQueryResultTp.Item2, responseCode_CastFrom_Message.Item2);
            }
            catch
            {
                return new Tuple<bool, ResponseCode, QueryResult, T>(false, null, null, null);
            }
        }
        
        public Tuple<ResponseCode, Result, QueryResult> SetSettings(SystemConfiguration settings)
        {
            return ReSTSetTemplate(settings, IOLinkMessageType.G1_CONFIGURATION);
        }

        public Tuple<ResponseCode, Result, QueryResult> SetTime(UtcTimeUnix time)
        {
            return ReSTSetTemplate(time, IOLinkMessageType.RTC_TIME);
        }


        public Tuple<ResponseCode, LinkMessage, QueryResult, SystemConfiguration> GetSettings()
        {
            return ReSTGetTemplate(IOLinkMessageType.G1_CONFIGURATION, SystemConfiguration.ParseSystemConfiguration);
        }

        public Tuple<ResponseCode, LinkMessage, QueryResult, TocResponse> GetToc()
        {
            return ReSTGetTemplate(IOLinkMessageType.G1_TABLE_OF_CONTENTS, TocResponse.ParseTocResponse);
        }

        public Tuple<bool, ResponseCode, QueryResult, LoggedDataResponse> GetLogPartition(LoggedDataRequest request)
        {
            return TryReSTGetParameteredTemplate(request, IOLinkMessageType.G1_LOGGED_DATA, 
                LoggedDataResponse.ParseLoggedDataResponse);
        }

        public Tuple<ResponseCode, LinkMessage, QueryResult, UtcTimeUnix> GetTime()
        {
            return ReSTGetTemplate(IOLinkMessageType.RTC_TIME, UtcTimeUnix.ParseUtcTimeUnix);
        }

        public Tuple<ResponseCode, LinkMessage, QueryResult, DeviceInfo> GetDeviceInfo()
        {
            return ReSTGetTemplate(IOLinkMessageType.DEVICE_INFO, DeviceInfo.ParseDeviceInfo);
        }

        /// <summary>
        /// Resets the device by sending a SET of the power message with state OFF.
        /// </summary>
        public Tuple<ResponseCode, Result, QueryResult> ResetG1()
        {
            return ReSTSetTemplate(new Power {state = Power.STATE.OFF}, IOLinkMessageType.POWER);
        }

        /// <summary>
        /// Downloads each valid TOC block into a dictionary keyed by its cell address. A non-Ack
        /// TOC reply gives an empty dictionary. An entry without an address throws, and a repeated
        /// address in the TOC makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<uint, byte[]> GetBlockwiseLog()
        {
            var results = GetToc();
            var dict = new Dictionary<uint, byte[]>();
            if (results.Item1.Code == ResponseCode.CodeId.Ack)
            {
                foreach (var entry in results.Item4.tableOfContents)
                {
                    if (!entry.HasCellAddress) throw new ApplicationException("Invalid Log Partition ID");
                    if (entry.cellAddress.ValidAddress())
                    {
                        Thread.Sleep(50);
                        var blockResponse = GetLogBlock(results.Item4, entry);
                        if (blockResponse.Item1.Code != ResponseCode.CodeId.Ack)
                            throw new ApplicationException(
                                $"Error retreiving log partition. {blockResponse.Item1.Code}");
                        dict.Add(entry.cellAddress, blockResponse.Item2.ToArray());
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Downloads the same blocks as GetBlockwiseLog but appends them in TOC order into one byte
        /// array, after logging the TOC. A non-Ack TOC reply yields an empty array.
        /// </summary>
        public byte[] GetRawLog()
        {
            var results = GetToc();

            var entireLogStream = new MemoryStream();

            if (results.Item1.Code == ResponseCode.CodeId.Ack)
            {
                Logger.DebugFormat("TOC Entry Count:{0}", results.Item4.tableOfContents.Count());
                Logger.DebugFormat("TOC Block Size: {0}", results.Item4.blockSize);
                Logger.DebugFormat("TOC Listing:");
                foreach (var entry in results.Item4.tableOfContents)
                    Logger.DebugFormat("cellAddress: {0:X4}", entry.cellAddress);

                foreach (var entry in results.Item4.tableOfContents)
                {
                    Logger.DebugFormat("=================================================");
                    Logger.DebugFormat("CURRENT cellAddress: {0:X4}", entry.cellAddress);
                    if (!entry.HasCellAddress) throw new ApplicationException("Invalid Log Partition ID");
                    if (entry.cellAddress.ValidAddress())
                    {
                        Thread.Sleep(50);
                        var blockResponse = GetLogBlock(results.Item4, entry);
                        if (blockResponse.Item1.Code != ResponseCode.CodeId.Ack)
                            throw new ApplicationException(
                                $"Error retreiving log partition. {blockResponse.Item1.Code}");
                        entireLogStream.Write(blockResponse.Item2.ToArray(), 0, (int) blockResponse.Item2.Length);
                    }
                }
            }
           
            return entireLogStream.ToArray();
        }

        /// <summary>
        /// Downloads and parses the whole log. Any failure in either step is reported as false with
        /// a null database rather than thrown.
        /// </summary>
        public Tuple<bool, RecordDatabase<IG1DatalogSession>> TryGetAuditTrail()
        {
            var success = true;
            RecordDatabase<IG1DatalogSession> auditTrail;
            try
            {
                auditTrail = G1RecordProcessor.ParseLog(GetRawLog());
            }
            catch (Exception)
            {
                success = false;
                auditTrail = null;
            }

            return new Tuple<bool, RecordDatabase<IG1DatalogSession>>(success, auditTrail);
        }

        /// <summary>
        /// Requests chunks without per-chunk retries and waits _turnaround before each TOC entry.
        /// The returned ResponseCode is always the default Ack, and a non-Ack TOC reply leads to
        /// parsing an empty byte array.
        /// </summary>
        [Obsolete("Use TryGetAuditTrail instead.", false)]
        public Tuple<ResponseCode, RecordDatabase<IG1DatalogSession>> GetAuditTrail()
        {
            var responseCode = new ResponseCode();
            var resultsTocQ = GetToc();

            var entireLogStream = new MemoryStream();

            if (resultsTocQ.Item1.Code == ResponseCode.CodeId.Ack)
            {
                Logger.DebugFormat("TOC Entry Count:{0}", resultsTocQ.Item4.tableOfContents.Count());
                Logger.DebugFormat("TOC Block Size: {0}", resultsTocQ.Item4.blockSize);
                foreach (var entry in resultsTocQ.Item4.tableOfContents)
                {
                    Thread.Sleep(_turnaround);
                    if (!entry.HasCellAddress) throw new ApplicationException("Invalid Log Partition ID");
                    if (entry.cellAddress.ValidAddress())
                    {
                        long bytesRead = 0;
                        while (bytesRead < resultsTocQ.Item4.blockSize)
                        {
                            // Each chunk request starts where the previous data ended. With
                            // cellAddress 0x1000 and 256 bytes already read, the next request is
                            // for 0x1100.
                            var address = (uint) (entry.cellAddress + bytesRead);
                            var resultsLogPartition = GetLogPartition(new LoggedDataRequest {cellAddress = address});
                            if (resultsLogPartition.Item2.Code != ResponseCode.CodeId.Ack)
                                throw new ApplicationException(
                                    $"Error retreiving log partition. {resultsLogPartition.Item2.Code}");
                            if (!resultsLogPartition.Item4.HasCellData)
                                throw new ApplicationException("Log partition is missing.");

                            bytesRead += resultsLogPartition.Item4.cellData.Length;
                            entireLogStream.Write(resultsLogPartition.Item4.cellData, 0, resultsLogPartition.Item4.cellData.Length);
                        }
                    }
                }
            }

            var record = G1RecordProcessor.ParseLog(entireLogStream.ToArray());
            return new Tuple<ResponseCode, RecordDatabase<IG1DatalogSession>>(responseCode, record);
        }

        /// <summary>
        /// Fetches one TOC block as consecutive chunks. It returns Nack with an empty stream when
        /// the entry has no address or an invalid one; otherwise it returns Ack or throws.
        /// </summary>
        public Tuple<ResponseCode, MemoryStream> GetLogBlock(TocResponse toc, TocEntry blockToDownload)
        {
            ResponseCode responseCode = new ResponseCode(ResponseCode.CodeId.Nack);
            var entireLogStream = new MemoryStream();
            if (blockToDownload.HasCellAddress && blockToDownload.cellAddress.ValidAddress())
            {
                long bytesRead = 0;
                while (bytesRead < toc.blockSize)
                {
                    var address = (uint) (blockToDownload.cellAddress + bytesRead);
                    int x;
                    // Each chunk gets up to Retries attempts, and each attempt goes through
                    // QueryDevice with its own Retries sends. With the default of 3, one chunk can
                    // cost up to 9 writes.
                    for (x = 0; x < Retries; x++)
                    {
                        var resultsLogPartition = GetLogPartition(new LoggedDataRequest {cellAddress = address});
                        if (resultsLogPartition.Item1 &&
                            resultsLogPartition.Item2.Code == ResponseCode.CodeId.Ack &&
                            resultsLogPartition.Item4.HasCellData)
                        {
                            if (resultsLogPartition.Item1)
                            {
                                bytesRead += resultsLogPartition.Item4.cellData.Length;
                                entireLogStream.Write(resultsLogPartition.Item4.cellData, 0, resultsLogPartition.Item4.cellData.Length);
                                break;
                            }
                        }
                    }

                    // x reaches Retries only when no attempt broke out of the loop, meaning every
                    // attempt for this chunk failed.
                    if(x == Retries)
                        throw new ApplicationException(
                            $"Retries exceeded getting partition.  address:{address:X4}  total received:{bytesRead}");
                }

                // Chunks that overrun the block end the loop with bytesRead above blockSize, which
                // also throws. For example, a blockSize of 1000 read in 256-byte chunks ends at
                // 1024.
                if (bytesRead == toc.blockSize)
                    responseCode = new ResponseCode(ResponseCode.CodeId.Ack);
                else
                    throw new ApplicationException(
                        $"block sized don't match.  address:{blockToDownload.cellAddress:X4}  expected:{toc.blockSize}  received:{bytesRead}");
            }

            return new Tuple<ResponseCode, MemoryStream>(responseCode, entireLogStream);
        }
    }
}
