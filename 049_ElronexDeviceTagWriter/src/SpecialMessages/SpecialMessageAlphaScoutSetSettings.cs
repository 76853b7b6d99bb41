/*
 * Turns one settings request into a series of single-setting AlphaScout writes that depends on the
 * target device. Lasting time, clock date, clock time, temperature alarm and time-remaining
 * calculation are always sent; redundant alarm and pressure alarm only for AlphaScout; cylinder
 * type only for IcmTx. Implementing IAlphaScoutMessageSurrogate lets outside code set Device, and
 * each assignment rebuilds the item list. GetResponse reports a single acknowledgement for the
 * whole series.
 */
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;
using NLog;

namespace Elronex.Device.TagWriter.SpecialMessages
{
    [Messages.SpecialMessage(Request = typeof(AlphaScoutSetSettingsRequest), Response = typeof(AlphaScoutSetSettingsResponse))]
    class SpecialMessageAlphaScoutSetSettings : SpecialMessage, IAlphaScoutMessageSurrogate
    {
        /// <summary>
        /// Starts as AlphaScout in the constructor and decides which items InitializeMessageItems
        /// adds.
        /// </summary>
        private TargetDevice _device;
        /// <summary>
        /// The origin request; each item's lambda reads its fields only when that sub-request is
        /// built.
        /// </summary>
        private AlphaScoutSetSettingsRequest _message;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialMessageAlphaScoutSetSettings" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public SpecialMessageAlphaScoutSetSettings(ITagWriterMessage message) : base(message)
        {
            _message = (AlphaScoutSetSettingsRequest)message;
            _device = TargetDevice.AlphaScout;
            // Builds the AlphaScout item set at once, so a series exists even if Device is never
            // assigned.
            InitializeMessageItems();
        }


        public TargetDevice Device
        {
            get { return _device; }
            // Every assignment rebuilds the list, even with an unchanged value, and the Clear
            // discards any replies already stored in the old items.
            set
            {
                _device = value;
                InitializeMessageItems();
            }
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

            var response = new AlphaScoutSetSettingsResponse();
            foreach (var specialMessage in SpecialMessages)
            {
                // The ack is only set if a reply is present among the items; otherwise
                // the response keeps its defaults.
                if (specialMessage.ResponseMessage != null)
                {
                    // The instrument id is echoed from the origin request, and the ack is the
                    // fixed value 0x06 whichever item replied.
                    response.instrument_id = ((AlphaScoutSetSettingsRequest)OriginMessage).instrument_id;
                    response.ack = 0x06;
                }
            }
            return response;
        }

        private void InitializeMessageItems()
        {
            // Clearing first keeps repeated calls from duplicating items.
            SpecialMessages.Clear();

            // Enum fields are converted by numeric value from the request's types to each
            // sub-request's own enum type.
            SpecialMessages.Add(new SpecialMessageItem
            {
                Request = typeof(AlphaScoutLastingTimeForFirefighterNameRequest),
                Response = typeof(AlphaScoutLastingTimeForFirefighterNameResponse),
                RequestMessage = () => new AlphaScoutLastingTimeForFirefighterNameRequest { instrument_id = _message.instrument_id, lasting_time = (AlphaScoutLastingTimeForFirefighterNameRequest.LastingTime)_message.lasting_time }
            });

            SpecialMessages.Add(new SpecialMessageItem
            {
                Request = typeof(AlphaScoutClockDateRequest),
                Response = typeof(AlphaScoutClockDateResponse),
                RequestMessage = () => new AlphaScoutClockDateRequest { instrument_id = _message.instrument_id, RealTimeClock = _message.RealTimeClock }
            });

            SpecialMessages.Add(new SpecialMessageItem
            {
                Request = typeof(AlphaScoutClockTimeRequest),
                Response = typeof(AlphaScoutClockTimeResponse),
                RequestMessage = () => new AlphaScoutClockTimeRequest { instrument_id = _message.instrument_id, real_time_clock_hour = _message.real_time_clock_hour, real_time_clock_minute = _message.real_time_clock_minute }
            });

            // These two items are AlphaScout-only, so AlphaScout ends with seven items, IcmTx with
            // six and any other device value with five.
            if (_device == TargetDevice.AlphaScout)
            {
                SpecialMessages.Add(new SpecialMessageItem
                {
                    Request = typeof(AlphaScoutRedundantAlarmRequest),
                    Response = typeof(AlphaScoutRedundantAlarmResponse),
                    RequestMessage = () => new AlphaScoutRedundantAlarmRequest { instrument_id = _message.instrument_id, autosleep = (AlphaScoutRedundantAlarmRequest.AutoSleep)_message.auto_sleep, display = (AlphaScoutRedundantAlarmRequest.DefaultDisplay)_message.default_display, pairing = (AlphaScoutRedundantAlarmRequest.Pairing)_message.pairing }
                });
            }

            if (_device == TargetDevice.AlphaScout)
            {
                SpecialMessages.Add(new SpecialMessageItem
                {
                    Request = typeof(AlphaScoutPressureAlarmRequest),
                    Response = typeof(AlphaScoutPressureAlarmResponse),
                    RequestMessage = () => new AlphaScoutPressureAlarmRequest { instrument_id = _message.instrument_id, high_level = _message.high_level, medium_level = _message.medium_level, low_level = _message.low_level }
                });
            }

            SpecialMessages.Add(new SpecialMessageItem
            {
                Request = typeof(AlphaScoutTemperatureAlarmRequest),
                Response = typeof(AlphaScoutTemperatureAlarmResponse),
                RequestMessage = () => new AlphaScoutTemperatureAlarmRequest { instrument_id = _message.instrument_id, temp_level = _message.temp_level }
            });


            SpecialMessages.Add(new SpecialMessageItem
            {
                Request = typeof(AlphaScoutTimeRemainingCalculationRequest),
                Response = typeof(AlphaScoutTimeRemainingCalculationResponse),
                RequestMessage = () => new AlphaScoutTimeRemainingCalculationRequest { instrument_id = _message.instrument_id, calc_pressure_point = (AlphaScoutTimeRemainingCalculationRequest.CalcPressurePoint)_message.calc_pressure_point }
            });

            // Only IcmTx gets the cylinder-type write.
            if (_device == TargetDevice.IcmTx)
            {
                SpecialMessages.Add(new SpecialMessageItem
                {
                    Request = typeof(AlphaScoutCylinderTypeRequest),
                    Response = typeof(AlphaScoutCylinderTypeResponse),
                    RequestMessage = () => new AlphaScoutCylinderTypeRequest { instrument_id = _message.instrument_id, cylinder_type = (AlphaScoutCylinderTypeRequest.CylinderType)_message.cylinder_type }
                });
            }
        }
    }
}
