/*
 * Answers an AlphaScoutConfigurationRequest with two sub-requests, in list order: a settings
 * request, then a read of one data page starting at page 0 for the origin request's instrument.
 * GetResponse merges the settings reply and the page bytes into a single
 * AlphaScoutConfigurationResponse.
 */
using Elronex.Device.TagWriter.Messages;

namespace Elronex.Device.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(AlphaScoutConfigurationRequest),
                    Response = typeof(AlphaScoutConfigurationResponse))]
    internal class SpecialMessageAlphaScoutConfiguration : SpecialMessage
    {
        public SpecialMessageAlphaScoutConfiguration(Messages.ITagWriterMessage message)
            : base(message)
        {
            // Goes first in the list, so GetFirstUnsentMessage sends it before the page read. It
            // needs no input from the origin request.
            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(AlphaScoutSettingsRequest),
                Response = typeof(AlphaScoutSettingsResponse),
                RequestMessage = () =>
                {
                    return new AlphaScoutSettingsRequest();
                }
            });

            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(AlphaScoutDataPagesRequest),
                Response = typeof(AlphaScoutDataPagesResponse),
                RequestMessage = () =>
                {
                    // The instrument id is read from OriginMessage when the factory runs. The cast
                    // relies on the origin being the AlphaScoutConfigurationRequest named in the
                    // attribute.
                    return new AlphaScoutDataPagesRequest
                    {
                        first_page = 0x00,
                        number_of_pages = 0x01,
                        instrument_id = ((AlphaScoutConfigurationRequest)OriginMessage).instrument_id
                    };
                }
            });
        }

        public override object GetResponse()
        {
            // On error, the stored error object is returned instead of a configuration reply, so
            // callers must check the returned type.
            if (ErrorOccurred)
            {
                return ErrorResponse;
            }

            var result = new AlphaScoutConfigurationResponse();

            // Every item's ResponseMessage is dereferenced, so this must only run once all items
            // are Completed without error; otherwise a null reply throws.
            foreach (var specialMessage in SpecialMessages)
            {
                // Copies the clock, firmware, serial, unit type and instrument fields from the
                // settings reply.
                if (specialMessage.ResponseMessage.GetType() == typeof(AlphaScoutSettingsResponse))
                {
                    result.real_time_clock_day = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_day;
                    result.real_time_clock_month = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_month;
                    result.real_time_clock_year = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_year;
                    result.real_time_clock_hour = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_hour;
                    result.real_time_clock_minute = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).real_time_clock_minute;
                    result.firmware_build = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).firmware_build;
                    result.firmware_release = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).firmware_release;
                    result.serial_id = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).serial_id;
                    // The raw unit value is cast straight to the configuration reply's enum; a
                    // number with no named member is kept as it is.
                    result.unit_type = (AlphaScoutConfigurationResponse.UnitType)((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).unit_type;
                    result.instrument_id = ((AlphaScoutSettingsResponse)specialMessage.ResponseMessage).instrument_id;
                }

                if (specialMessage.ResponseMessage.GetType() == typeof(AlphaScoutDataPagesResponse))
                {
                    // Page data has no length check here, so it must hold at least 16 bytes (index
                    // 15 is read). Byte 14 holds flags: bit 0 is auto_sleep, bit 1 is
                    // standard_display, bit 2 is pairing. For example, 0x06 sets standard_display
                    // and pairing and clears auto_sleep.
                    result.auto_sleep = (((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[14] & 1) != 0;
                    result.pairing = (((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[14] & 4) != 0;
                    result.standard_display = (((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[14] & 2) != 0;

                    // Byte 4 is the temperature level; bytes 9, 10 and 11 are the high, medium and
                    // low levels.
                    result.temp_level = ((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[4];
                    result.high_level = ((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[9];

                    result.medium_level = ((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[10];
                    result.low_level = ((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[11];

                    // Bytes 5, 12 and 15 are cast to enums without a range check, so an unknown
                    // value passes through unnamed.
                    result.cylinder_type = (AlphaScoutConfigurationResponse.CylinderType)((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[5];

                    result.lasting_time = (AlphaScoutConfigurationResponse.LastingTime)((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[12];

                    result.calc_pressure_point = (AlphaScoutConfigurationResponse.CalcPressurePoint)((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[15];
                }
            }

            return result;
        }
    }
}
