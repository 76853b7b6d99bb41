/*
 * Implements the device API as request/reply exchanges over the M1Base query loop. Each public
 * call picks a template: GET templates pack a frame that is empty or carries a query message, SET
 * templates pack a frame with the SET ReST byte, and all of them send through ExecuteQuery, which
 * takes the first message of the reply frame. ParseQuery then turns that message into a
 * ResponseCode and, for a matching GET, a parsed payload. Failed queries and unexpected reply
 * types surface as exceptions, except in the Try template, which folds them into a false flag.
 */
namespace M1.Domain
{
   
    using System;
    using System.Linq;
    using ELRONEX;
    using ELRONEX.Messaging;
    using ELRONEX.Scba.M1;
    using VarintEncodingBase;

   public class M1ApiImpl : M1Base, IM1Api
    {
        private readonly int _turnaround;
        private readonly MessageHelper _messageHelper = new MessageHelper();

        public M1ApiImpl(log4net.ILog logger, IO.Bluetooth.IBluetoothDevice bluetoothLink, IStreamParser parser, int retries = 3,
            int timeout = 2000, int turnaround = 100)
            : base(bluetoothLink, parser, logger, retries, timeout)
        {
            _turnaround = turnaround;
        }

        /// <summary>
        /// Exposes the protected M1Base.Connected to satisfy IM1Api; it reads the transport's
        /// IsConnected.
        /// </summary>
        public bool Connected
        {
            get { return base.Connected; }
        }

        /// <summary>
        /// Shape of the static Parse methods, such as DeviceInfo.ParseDeviceInfo, that decode a
        /// payload slice into a message.
        /// </summary>
        private delegate T ProtoParse<out T>(byte[] buffer, int startIndex, int length) where T : Message; 

        /// <summary>
        /// SET with no body: the frame carries only the message type. Any reply type other than
        /// SIMPLE_RESULT makes ParseQuery throw UnexpectedMessageException.
        /// </summary>
        private Tuple<ResponseCode, ELRONEX.Result, QueryResult> RestSetTemplate(IOLinkMessageType setType)
        {
            var fullResponse = this.ExecuteQuery(_messageHelper.PackEmptyFrame((ushort)setType, IOLinkRestType.SET));
            var returnData = ParseQuery<ELRONEX.Result>(fullResponse.Item1, IOLinkMessageType.SIMPLE_RESULT, ELRONEX.Result.ParseResult);

            return new Tuple<ResponseCode, ELRONEX.Result, QueryResult>(returnData.Item1, returnData.Item2, fullResponse.Item2);
        }

        /// <summary>
        /// Same exchange as the bodiless SET, but the serialized message follows the type field and
        /// its byte count sets both header length fields.
        /// </summary>
        private Tuple<ResponseCode, ELRONEX.Result, QueryResult> RestSetTemplate<T>(T protoBuffer, IOLinkMessageType setType)
            where T : Message
        {
            var fullResponse = this.ExecuteQuery(_messageHelper.PackFrame(protoBuffer, (ushort) setType, IOLinkRestType.SET));
            var returnData = ParseQuery<ELRONEX.Result>(fullResponse.Item1, IOLinkMessageType.SIMPLE_RESULT, ELRONEX.Result.ParseResult);
            return new Tuple<ResponseCode, ELRONEX.Result, QueryResult>(returnData.Item1, returnData.Item2, fullResponse.Item2);

        }

        /// <summary>
        /// Sends one frame and pairs the first message of the reply with the QueryResult;
        /// M1LinkData.MessageList yields a single message per frame. Exceptions from QueryDevice,
        /// including the retry timeout, pass straight through.
        /// </summary>
        private Tuple<LinkMessage, QueryResult> ExecuteQuery(byte[] request)
        {
            var queryResult = this.QueryDevice(request);
            var fullResponse = queryResult.GetData();
            LinkMessage response = null;
            if (fullResponse != null)
            {
                response = fullResponse.MessageList().First();
            }

            return new Tuple<LinkMessage, QueryResult>(response, queryResult);

        }

        /// <summary>
        /// Maps a reply message to a response code and payload. A SIMPLE_RESULT reply is decoded
        /// and its outcome cast to ResponseCode.CodeId, with the payload left at its default; a
        /// reply of the expected type goes to the parser and keeps the default Ack; any other type
        /// throws. For example, a GET of RTC_TIME answered by SIMPLE_RESULT with outcome 0 yields
        /// Nack and a null payload.
        /// </summary>
        private static Tuple<ResponseCode, T> ParseQuery<T>(
            LinkMessage message,
            IOLinkMessageType linkMessageId,
            ProtoParse<T> parser) where T : Message
        {

            var responseCode = new ResponseCode();
            var payload = default(T);

            if (message.TypeId == IOLinkMessageType.SIMPLE_RESULT)
            {
                var result = ELRONEX.Result.ParseResult(message.MessageData, 0, message.MessageData.Length);
                responseCode = new ResponseCode((ResponseCode.CodeId)result.outcome);
            }
            else if (message.TypeId == linkMessageId)
            {
                payload = parser.Invoke(message.MessageData, 0, message.MessageData.Length);
            }
            else
            {
                // Carries the message that arrived so callers can inspect what the device sent
                // instead.
                throw new UnexpectedMessageException(message);
            }
            return new Tuple<ResponseCode, T>(responseCode, payload);
        }


        /// <summary>
        /// GET with an empty body: the type alone names the value wanted, and the reply must carry
        /// that same type or SIMPLE_RESULT. The raw reply message is returned as well.
        /// </summary>
        private Tuple<ResponseCode, LinkMessage, QueryResult, T> RestGetTemplate<T>(IOLinkMessageType getType,
            ProtoParse<T> parser) where T : Message
        {
            var request = _messageHelper.PackEmptyFrame((ushort)getType, IOLinkRestType.GET);
            var fullResponse = this.ExecuteQuery(request);
            var parsedResponse = ParseQuery<T>(fullResponse.Item1, getType, parser);
            
            return new Tuple<ResponseCode, LinkMessage, QueryResult, T>(parsedResponse.Item1, fullResponse.Item1, fullResponse.Item2, parsedResponse.Item2);
        }


        /// <summary>
        /// GET whose body is a query message; the reply type must match the request type or be
        /// SIMPLE_RESULT.
        /// </summary>
        private Tuple<ResponseCode, QueryResult, T> RestGetParameteredTemplate<T>(Message queryParameter,
            IOLinkMessageType getType, ProtoParse<T> parser) where T : Message
        {
            var request = _messageHelper.PackFrame(queryParameter, (ushort)getType, IOLinkRestType.GET);
            var fullResponse = this.ExecuteQuery(request);
            var parsedResponse = ParseQuery<T>(fullResponse.Item1, getType, parser);
            
            return new Tuple<ResponseCode, QueryResult, T>(parsedResponse.Item1, fullResponse.Item2, parsedResponse.Item2);        
        }

        /// <summary>
        /// Wraps the parametered GET so that any exception, whether from packing, a timed-out query
        /// or an unexpected reply type, becomes a false flag with every other item null.
        /// </summary>
        private Tuple<bool, ResponseCode, QueryResult, T> TryRestGetParameteredTemplate<T>(Message queryParameter,
            IOLinkMessageType getType, ProtoParse<T> parser) where T : Message
        {
            
            try
            {
                var request = _messageHelper.PackFrame(queryParameter, (ushort)getType, IOLinkRestType.GET);
                var fullResponse = this.ExecuteQuery(request);
                var parsedResponse = ParseQuery(fullResponse.Item1, getType, parser);
                
                return new Tuple<bool, ResponseCode, QueryResult, T>(true, parsedResponse.Item1, fullResponse.Item2,
                    parsedResponse.Item2);
            }
            catch
            {
                return new Tuple<bool, ResponseCode, QueryResult, T>(false, null, null, null);
            }
        }

        /// <summary>
        /// Sends the whole configuration message; a reply other than SIMPLE_RESULT throws
        /// UnexpectedMessageException.
        /// </summary>
        public Tuple<ResponseCode, ELRONEX.Result, QueryResult> SetSettings(ELRONEX.Scba.M1.SystemConfiguration settings)
        {
            return RestSetTemplate(settings, IOLinkMessageType.M1_SYSTEM_CONFIGURATION);
        }
        
        public Tuple<ResponseCode, ELRONEX.Result, QueryResult> SetTime(ELRONEX.UtcTimeUnix time)
        {
            return RestSetTemplate(time, IOLinkMessageType.RTC_TIME);
        }

        public Tuple<ResponseCode, LinkMessage, QueryResult, SystemConfiguration> GetSettings()
        {
            return RestGetTemplate(IOLinkMessageType.M1_SYSTEM_CONFIGURATION, SystemConfiguration.ParseSystemConfiguration);
        }
        
        public Tuple<ResponseCode, LinkMessage, QueryResult, UtcTimeUnix> GetTime()
        {
            return RestGetTemplate(IOLinkMessageType.RTC_TIME, UtcTimeUnix.ParseUtcTimeUnix);
        }

        public Tuple<ResponseCode, LinkMessage, QueryResult, DeviceInfo> GetDeviceInfo()
        {
            return RestGetTemplate(IOLinkMessageType.DEVICE_INFO, DeviceInfo.ParseDeviceInfo);
        }

        public Tuple<ResponseCode, LinkMessage, QueryResult, ExtendedDeviceInfo> GetExtendedDeviceInfo()
        {
            return RestGetTemplate(IOLinkMessageType.M1_EXTENDED_DEVICE_INFO, ExtendedDeviceInfo.ParseExtendedDeviceInfo);
        }

        /// <summary>
        /// The reset is a SET of the POWER message with state RESET, not a message type of its own.
        /// </summary>
        public Tuple<ResponseCode, ELRONEX.Result, QueryResult> ResetM1()
        {
            return RestSetTemplate(new ELRONEX.Power(){state = ELRONEX.Power.STATE.RESET}, IOLinkMessageType.POWER);
        }


        public Tuple<ResponseCode, LinkMessage, QueryResult, EventLogInfo> GetLogInfo()
        {
            return RestGetTemplate(IOLinkMessageType.M1_EVENT_LOG_INFO, EventLogInfo.ParseEventLogInfo);
        }

        /// <summary>
        /// Request and reply share the EventLogData type; the request's fields travel as the query
        /// body.
        /// </summary>
        public Tuple<bool, ResponseCode, QueryResult, EventLogData> GetLogData(EventLogData logDataRequest)
        {
            return TryRestGetParameteredTemplate(logDataRequest, IOLinkMessageType.M1_EVENT_LOG_DATA, EventLogData.ParseEventLogData);
        }

        /// <summary>
        /// Sends a bare SET of M1_SERVICE_TIME with no value; that frame alone is what this method
        /// issues as the reset.
        /// </summary>
        public Tuple<ResponseCode, ELRONEX.Result, QueryResult> ResetM1ServiceTime()
        {
            return RestSetTemplate(IOLinkMessageType.M1_SERVICE_TIME);
        }

        public Tuple<bool, ResponseCode, QueryResult, StorageAccess> GetStorageAccessData(StorageAccess storageAccessRequest)
        {
            return TryRestGetParameteredTemplate(storageAccessRequest, IOLinkMessageType.M1_STORAGE_ACCESS, StorageAccess.ParseStorageAccess);
        }

        public Tuple<ResponseCode, ELRONEX.Result, QueryResult> SetStorgeAccessData(StorageAccess storageAccess)
        {
            return RestSetTemplate(storageAccess, IOLinkMessageType.M1_STORAGE_ACCESS);
        }
    }
}
