/*
 * Runs a log download as two AlphaScout exchanges: settings first, then a data-pages request with
 * first page 0 and a page count of 255, addressed to the instrument id from the settings reply.
 * While waiting, GetResponse works as a poll. It returns the merged log once the base class has
 * all replies, and a timeout error after 10 seconds without progress. Otherwise it returns an
 * is_alive response at most every 2 seconds, or null. Before it is returned, the merged log is
 * checked against the datalog CRC-16 sent by the device.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;
using NLog;

namespace Elronex.Device.TagWriter.SpecialMessages
{
    [Messages.SpecialMessage(Request = typeof(AlphaScoutReadLogRequest), Response = typeof(AlphaScoutReadLogResponse))]
    class SpecialMessageAlphaScoutReadLog : SpecialMessage
    {
        /// <summary>
        /// Applies both to silence after a request and to gaps after bytes were received; see
        /// HasFinalTimeout.
        /// </summary>
        private const int ReceiveTimeoutInMSec = 10000;

        private static readonly Logger Logger = NLogManager.GetLogger(typeof(SpecialMessageAlphaScoutReadLog));
        /// <summary>
        /// Set by SetResponse from the settings reply and read when the data-pages lambda runs.
        /// That request carries the right id only if it is built after the settings reply arrives;
        /// before that the id is 0.
        /// </summary>
        private int instrumentID;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first keep-alive check counts as already elapsed.
        /// </summary>
        private DateTime _lastAliveSentAt;
        /// <summary>
        /// Time the latest request was handed out; HasFinalTimeout measures from it while no bytes
        /// have arrived.
        /// </summary>
        private DateTime _messageRequestedAt;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialMessageAlphaScoutReadLog" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public SpecialMessageAlphaScoutReadLog(ITagWriterMessage message)
            : base(message)
        {
            SpecialMessages.Add(new SpecialMessageItem
            {
                Request = typeof(AlphaScoutSettingsRequest),
                Response = typeof(AlphaScoutSettingsResponse),
                RequestMessage = () => new AlphaScoutSettingsRequest(),
            });

            SpecialMessages.Add(new SpecialMessageItem
            {
                Request = typeof(AlphaScoutDataPagesRequest),
                Response = typeof(AlphaScoutDataPagesResponse),
                RequestMessage = () => new AlphaScoutDataPagesRequest
                {
                    first_page = 0,
                    number_of_pages = 255,
                    instrument_id = instrumentID,
                }
            });
        }


        public override ITagWriterMessage GetFirstUnsentMessage()
        {
            // Only an actual hand-out restarts the request clock; a null result leaves it
            // unchanged.
            var result = base.GetFirstUnsentMessage();
            if (result != null)
            {
                _messageRequestedAt = DateTime.Now;
            }
            return result;
        }

        public override void SetResponse(object message)
        {
            // Stores the instrument id before the base records the reply, so it is in place when
            // the data-pages request is built.
            var msg = message as AlphaScoutSettingsResponse;
            if (msg != null)
            {
                instrumentID = msg.instrument_id;
            }

            base.SetResponse(message);
        }

        /// <summary>
        /// Gets the response.
        /// </summary>
        /// <returns></returns>
        public override object GetResponse()
        {
            if (ErrorOccurred)
            {
                return ErrorResponse;
            }

            // Called via base because the override below also reports ready on keep-alive ticks.
            if (base.IsResponseReady())
            {
                var response = new AlphaScoutReadLogResponse();
                IList<byte> crcPartialBuffer = new List<byte>();
                int? expectedPayloadCrc = null;

                foreach (var specialMessage in SpecialMessages)
                {
                    if (specialMessage.ResponseMessage.GetType() == typeof(AlphaScoutSettingsResponse))
                    {
                        response.real_time_clock_day = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_day;
                        response.real_time_clock_month = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_month;
                        response.real_time_clock_year = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_year;
                        response.real_time_clock_hour = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_hour;
                        response.real_time_clock_minute = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_minute;
                        response.serial_id = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).serial_id;
                        response.instrument_id = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).instrument_id;
                    }

                    // The checksum covers the log data with the instrument byte and the response
                    // command byte put in front, i.e. the data-pages body as it came from the
                    // device.
                    var dataPagesResponse = specialMessage.ResponseMessage as AlphaScoutDataPagesResponse;
                    if (dataPagesResponse != null)
                    {
                        response.data = dataPagesResponse.data;
                        expectedPayloadCrc = dataPagesResponse.datalog_crc;
                        crcPartialBuffer = response.data.ToList();
                        crcPartialBuffer.Insert(0, (byte)dataPagesResponse.instrument_id);
                        crcPartialBuffer.Insert(1, (byte)AlphaScoutMessageCommand.ResponseDataPages);
                    }
                }

                // A mismatch is stored as an error, so later calls keep returning the CRC failure.
                // Without a data-pages reply the buffer stays empty and the expected CRC null,
                // which the check counts as a pass.
                if (IsReceivedCrcEqualToCalculatedCrc(crcPartialBuffer, expectedPayloadCrc) == false)
                {
                    ErrorOccurred = true;
                    ErrorResponse = new TagWriterDeviceResponse
                    {
                        error_code = TagWriterDeviceResponse.ErrorCode.AlphaScoutCrcFail
                    };
                    return ErrorResponse;
                }

                return response;
            }

            // Reached only while replies are still missing; the error is stored so it persists on
            // later calls.
            if (HasFinalTimeout())
            {
                ErrorOccurred = true;
                ErrorResponse = new TagWriterDeviceResponse
                {
                    error_code = TagWriterDeviceResponse.ErrorCode.AlphaScoutTimeout
                };
                return ErrorResponse;
            }

            // Emits an is_alive response every 2 seconds so the caller sees activity during a long
            // read; each one restarts the interval.
            if (IsAliveSentElapsed())
            {
                _lastAliveSentAt = DateTime.Now;
                return new AlphaScoutReadLogResponse
                {
                    is_alive = true
                };
            }

            return null;
        }


        /// <summary>
        /// Also reports ready when the keep-alive interval has elapsed, so the caller keeps calling
        /// GetResponse, which produces the is_alive responses and the timeout check.
        /// </summary>
        public override bool IsResponseReady()
        {
            return IsAliveSentElapsed() || base.IsResponseReady();
        }

        private bool IsAliveSentElapsed()
        {
            return (DateTime.Now - _lastAliveSentAt).TotalMilliseconds > 2000;
        }

        /// <summary>
        /// ReceivedBytesAt comes from the base class. Examples: bytes last arrived 10001 ms ago
        /// gives a timeout; nothing received and the request handed out 3 s ago gives no timeout
        /// yet; neither time set gives false.
        /// </summary>
        private bool HasFinalTimeout()
        {
            // if we not yet received data, the timeout is measured after the request, otherwise since last data received
            var now = DateTime.Now;

            if (ReceivedBytesAt > DateTime.MinValue)
            {
                var timeoutOccured = (now - ReceivedBytesAt).TotalMilliseconds > ReceiveTimeoutInMSec;
                if (timeoutOccured)
                {
                    Logger.Warn("Timeout occured since last bytes received from device ({0} msec.) -> responding with timeout error", ReceiveTimeoutInMSec);
                }

                return timeoutOccured;
            }

            if (_messageRequestedAt > DateTime.MinValue)
            {
                var timeoutOccured = (now - _messageRequestedAt).TotalMilliseconds > ReceiveTimeoutInMSec;
                if (timeoutOccured)
                {
                    Logger.Warn("Timeout occured without receiving data from device ({0} msec.) -> responding with timeout error", ReceiveTimeoutInMSec);
                }

                return timeoutOccured;
            }

            return false;
        }

        private bool IsReceivedCrcEqualToCalculatedCrc(IEnumerable<byte> bytes, int? expectedPayloadCrc)
        {
            // A null buffer or a missing device CRC both count as a pass; only an actual mismatch
            // returns false.
            if (bytes == null)
            {
                return true;
            }

            if (expectedPayloadCrc.HasValue == false)
            {
                Logger.Warn("CRC check for datalog not possible - no valid crc received from device");
                return true;
            }

            var data = bytes.ToArray();
            var receivedPayloadCrc = expectedPayloadCrc.Value;
            var calculatedPayloadCrc = CalculateCrc16(data);

            if (calculatedPayloadCrc == receivedPayloadCrc)
            {
                Logger.Info("CRC for received datalog ({0} bytes) is valid - received CRC: 0x{1:X4} / expected(=calculated) CRC: 0x{2:X4}", data.Length, receivedPayloadCrc, calculatedPayloadCrc);
            }
            else
            {
                Logger.Error("Invalid CRC for received datalog ({0} bytes) - received CRC: 0x{1:X4} / expected(=calculated) CRC: 0x{2:X4}", data.Length, receivedPayloadCrc, calculatedPayloadCrc);
            }

            return calculatedPayloadCrc == receivedPayloadCrc;
        }
        /// <summary>
        /// Reflected CRC-16 with polynomial 0xA001, start value 0xFFFF and no final XOR, taking
        /// each byte least significant bit first. Null or empty input returns 0xFFFF.
        /// </summary>
        private static int CalculateCrc16(IEnumerable<byte> bytes)
        {
            var crc = 0xFFFF;

            if (bytes != null)
            {
                foreach (var x in bytes.ToArray())
                {
                    var v = (int)x;

                    for (int counter = 0; counter < 8; counter++)
                    {
                        // tmp is the low bit of crc XOR the current data bit; when it is 1, the
                        // shifted crc is XORed with the polynomial.
                        int tmp = (1 & (crc ^ v));
                        crc >>= 1;
                        if (tmp == 1) crc ^= 0xA001;
                        v >>= 1;
                    }
                }
            }
            return crc;
        }
    }
}
