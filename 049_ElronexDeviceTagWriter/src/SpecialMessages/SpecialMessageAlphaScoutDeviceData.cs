/*
 * Answers one device-data query with two AlphaScout exchanges: a settings request, then a
 * radio-module information request for the instrument id of the original request. Once the replies
 * are in, GetResponse merges them into a single AlphaScoutDeviceDataResponse. The clock, firmware,
 * serial, unit type and instrument fields come from the settings reply; the base-station and
 * radio-module fields come from the radio reply.
 */
using Elronex.Device.TagWriter.Messages;

namespace Elronex.Device.TagWriter.SpecialMessages
{
    [Messages.SpecialMessage(Request = typeof(AlphaScoutDeviceDataRequest), Response = typeof(AlphaScoutDeviceDataResponse))]
    class SpecialMessageAlphaScoutDeviceData: SpecialMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialMessageAlphaScoutDeviceData" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public SpecialMessageAlphaScoutDeviceData(ITagWriterMessage message)
            : base(message)
        {
            {
                // The lambda below captures the original request, so the radio-module request
                // reuses its instrument id. The settings request leaves instrument_id at its
                // default.
                var msg = (AlphaScoutDeviceDataRequest)message;
                SpecialMessages.Add(new SpecialMessageItem
                {
                    Request = typeof(AlphaScoutSettingsRequest),
                    Response = typeof(AlphaScoutSettingsResponse),
                    RequestMessage = () => new AlphaScoutSettingsRequest()
                });
                SpecialMessages.Add(new SpecialMessageItem
                {
                    Request = typeof(AlphaScoutRadioModuleInformationRequest),
                    Response = typeof(AlphaScoutRadioModuleInformationResponse),
                    RequestMessage = () => new AlphaScoutRadioModuleInformationRequest { instrument_id = msg.instrument_id },
                });
            }
        }

        /// <summary>
        /// Gets the response.
        /// </summary>
        /// <returns></returns>
        public override object GetResponse()
        {
            // A recorded error takes the place of the merged result.
            if (ErrorOccurred)
            {
                return ErrorResponse;
            }

            var response = new AlphaScoutDeviceDataResponse();
            // Every item's ResponseMessage is dereferenced, so this relies on each sub-request
            // already having a reply; replies are matched by exact runtime type.
            foreach (var specialMessage in SpecialMessages)
            {
                if (specialMessage.ResponseMessage.GetType() == typeof(AlphaScoutSettingsResponse))
                {
                    response.real_time_clock_day = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_day;
                    response.real_time_clock_month = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_month;
                    response.real_time_clock_year = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_year;
                    response.real_time_clock_hour = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_hour;
                    response.real_time_clock_minute = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_minute;
                    response.firmware_build = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).firmware_build;
                    response.firmware_release = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).firmware_release;
                    response.serial_id = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).serial_id;
                    // The unit type is converted by numeric value between the two enum types.
                    response.unit_type = (AlphaScoutDeviceDataResponse.UnitType)((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).unit_type;
                    // The instrument id in the result comes from the device's settings reply, not
                    // from the request.
                    response.instrument_id = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).instrument_id;
                }

                if (specialMessage.ResponseMessage.GetType() == typeof(AlphaScoutRadioModuleInformationResponse))
                {
                    response.preferred_basestation_id = ((AlphaScoutRadioModuleInformationResponse)specialMessage.ResponseMessage).preferred_basestation_id;
                    response.radiomodule_firmware_build = ((AlphaScoutRadioModuleInformationResponse)specialMessage.ResponseMessage).radiomodule_firmware_build;
                    response.radiomodule_firmware_release = ((AlphaScoutRadioModuleInformationResponse)specialMessage.ResponseMessage).radiomodule_firmware_release;
                    response.radiomodule_serial_id = ((AlphaScoutRadioModuleInformationResponse)specialMessage.ResponseMessage).radiomodule_serial_id;
                }
            }

            return response;
        }
    }
}
