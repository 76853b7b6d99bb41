/*
 * Answers an AlphaScoutGetSettingsRequest with a single data-page read, then decodes the page
 * bytes into an AlphaScoutGetSettingsResponse. Through IAlphaScoutMessageSurrogate, the Device
 * property can be changed from outside, and it decides whether the read asks for one page or none.
 */
using Elronex.Device.TagWriter.Messages;

namespace Elronex.Device.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(AlphaScoutGetSettingsRequest),
        Response = typeof(AlphaScoutGetSettingsResponse))]
    internal class SpecialMessageAlphaScoutGetSettings : SpecialMessage, IAlphaScoutMessageSurrogate
    {
        private TargetDevice _device;

        public SpecialMessageAlphaScoutGetSettings(ITagWriterMessage message)
            : base(message)
        {
            // Defaults to AlphaScout, so one page is requested unless a different target is
            // applied before sending.
            Device = TargetDevice.AlphaScout;

            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(AlphaScoutDataPagesRequest),
                Response = typeof(AlphaScoutDataPagesResponse),
                RequestMessage = () =>
                {
                    // Device is read when the request is built, not in the constructor, so a
                    // target applied after construction still takes effect. Any other target asks
                    // for zero pages.
                    if (Device != TargetDevice.AlphaScout)
                    {
                        return new AlphaScoutDataPagesRequest { first_page = 0, number_of_pages = 0 };
                    }

                    return new AlphaScoutDataPagesRequest { first_page = 0, number_of_pages = 1 };
                }
            });
        }

        public TargetDevice Device { get; set; }

        /// <summary>
        /// A reply with fewer than 16 data bytes leaves the defaults. Byte 14 is a flag field: bit
        /// 0 is auto_sleep, bit 1 is standard_display and bit 2 is pairing. For example, 0x05 sets
        /// auto_sleep and pairing.
        /// </summary>
        public override object GetResponse()
        {
            if (ErrorOccurred)
            {
                return ErrorResponse;
            }

            var result = new AlphaScoutGetSettingsResponse();

            // ResponseMessage is dereferenced for every item, so call this only after the page
            // read has completed.
            foreach (var specialMessage in SpecialMessages)
            {
                if (specialMessage.ResponseMessage.GetType() == typeof(AlphaScoutDataPagesResponse)
                    && ((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data.Length > 15)
                {
                    result.auto_sleep = (((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[14] & 1) != 0;
                    result.pairing = (((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[14] & 4) != 0;
                    result.standard_display = (((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[14] & 2) != 0;

                    result.temp_level = ((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[4];
                    result.high_level = ((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[9];

                    result.medium_level = ((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[10];
                    result.low_level = ((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[11];

                    // Bytes 5, 12 and 15 are cast to this reply's own enums without a range check.
                    result.cylinder_type = (AlphaScoutGetSettingsResponse.CylinderType)((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[5];

                    result.lasting_time = (AlphaScoutGetSettingsResponse.LastingTime)((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[12];

                    result.calc_pressure_point = (AlphaScoutGetSettingsResponse.CalcPressurePoint)((AlphaScoutDataPagesResponse)specialMessage.ResponseMessage).data[15];
                }
            }

            return result;
        }
    }
}
