/*
 * Reads the SLS device's clock and settings as one batch. InitializeMessageItems queues an
 * optional clock write, a clock read and one read per setting, SetResponse records progress after
 * each answer, and GetResponse builds an SLSSettingsGetResponse once every step is done. The
 * progress snapshot is shared between SetResponse and GetProgressState under _syncObj. Answers are
 * recovered by deserializing the data of every NTAGFastReadResponse the items collected, then
 * matched to the clock and setting fields by type and settings_id, so the order of the answers
 * matters only when duplicates occur.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(SLSSettingsGetRequest), Response = typeof(SLSSettingsGetResponse))]
    internal class SpecialMessageSLSSettingsGet : SpecialMessageSLSBase
    {
        /// <summary>
        /// Guards _progressState, which SetResponse replaces and GetProgressState reads and clears.
        /// </summary>
        object _syncObj;
        /// <summary>
        /// Holds the latest progress snapshot, or null when nothing new has been recorded since the
        /// last GetProgressState call.
        /// </summary>
        SLSSettingsGetProgress _progressState;
        public SpecialMessageSLSSettingsGet(ITWN4Message message) : base(message)
        {
            _syncObj = new object();
        }
        /// <summary>
        /// OriginMessage must be an SLSSettingsGetRequest: the as-cast yields null for any other
        /// type, and real_time_clock could then not be read. Items are appended in list order, so a
        /// supplied clock write sits ahead of the clock read.
        /// </summary>
        protected override void InitializeMessageItems()
        {
            SpecialMessages.Clear();
            var reqMsg = OriginMessage as SLSSettingsGetRequest;
            if (reqMsg.real_time_clock != null)
            {
                // The time field holds DateTime ticks; they are rebuilt into a DateTime, converted
                // to seconds and narrowed to int by the cast for seconds_since_1970.
                InitializeMessageItems(new SLSRTCWriteRequest() { seconds_since_1970 = (int)TimeStampHelper.ConvertToUnixTimestamp(new DateTime(reqMsg.real_time_clock.time)) });
            }
            // The clock is read back whether or not a write was queued before it.
            InitializeMessageItems(new SLSRTCReadRequest());

            // Twenty settings are requested, one SLSSettingsRequest each; GetResponse fills a
            // field only for a setting whose answer arrives.
            AddGetMessage(SLSSettingsType.min_required_supply_voltage_in_mv);
            AddGetMessage(SLSSettingsType.supply_voltage_threshold_in_mv);
            AddGetMessage(SLSSettingsType.temperature_warning_threshold_in_celsius);
            AddGetMessage(SLSSettingsType.motion_detection_pre_alarm_in_msec);

            AddGetMessage(SLSSettingsType.motion_detection_full_alarm_in_msec);
            AddGetMessage(SLSSettingsType.min_required_pressure_to_start_in_bar);
            AddGetMessage(SLSSettingsType.max_allowed_pressure_for_standby_in_bar);
            AddGetMessage(SLSSettingsType.pressure_alarm_threshold_in_bar);

            AddGetMessage(SLSSettingsType.pressure_low_threshold_in_bar);
            AddGetMessage(SLSSettingsType.pressure_medium_threshold_in_bar);
            AddGetMessage(SLSSettingsType.backlight_low_threshold_in_bar);
            AddGetMessage(SLSSettingsType.backlight_medium_threshold_in_bar);

            AddGetMessage(SLSSettingsType.scba_check_threshold_in_bar);
            AddGetMessage(SLSSettingsType.scba_check_time_window_to_start_in_sec);
            AddGetMessage(SLSSettingsType.scba_check_duration_in_msec);
            AddGetMessage(SLSSettingsType.scba_check_allow_pressure_drop_in_bar);

            AddGetMessage(SLSSettingsType.backlight_max_timeout_in_msec);

             AddGetMessage(SLSSettingsType.scout_mode_working_time_in_sec);
             AddGetMessage(SLSSettingsType.scout_mode_pressurized_time_in_sec);
             AddGetMessage(SLSSettingsType.max_detected_pressure_in_bar);

            
        }
        /// <summary>
        /// After the base records the answer, the first item not yet Completed gives the progress
        /// position. Example: with 22 items and items 0 to 4 completed, FindIndex returns 5, so
        /// progress is 5 of 22; once every item is completed FindIndex returns -1 and current
        /// becomes 22.
        /// </summary>
        public override void SetResponse(object message)
        {
            base.SetResponse(message);
            var index = SpecialMessages.FindIndex(item =>
            {
                return !(item.State == SpecialMessageItemState.Completed);
            });
            // A new snapshot object replaces the old one instead of changing it, so a caller still
            // holding an earlier snapshot does not see it change.
            lock (_syncObj)
            {
                _progressState = new SLSSettingsGetProgress()
                {
                    total = SpecialMessages.Count,
                    current = index == -1 ? SpecialMessages.Count : index
                };
            }
        }

        /// <summary>
        /// Reads and clears under the lock, so each snapshot is handed out at most once and later
        /// calls return null until SetResponse records another answer.
        /// </summary>
        public override object GetProgressState()
        {
            object result;
            lock (_syncObj)
            {
                result = _progressState;
                _progressState = null;
            }
            return result;
        }

        /// <summary>
        /// Returns null while steps remain, and a Failed state with no values if any step reported
        /// an error.
        /// </summary>
        public override object GetResponse()
        {
            if (!IsCompleted())
            {
                return null;
            }

            if(ErrorOccurred)
            {
                return new SLSSettingsGetResponse()
                {
                    state = SLSSettingsState.Failed,
                };
            }

            // Only items whose response is an NTAGFastReadResponse carry device answers; all other
            // responses are skipped. The query is lazy and is enumerated once by the loop below.
            var fastReadResponseList = SpecialMessages
                .Where(msg => msg.ResponseMessage is NTAGFastReadResponse)
                .Select(msg => msg.ResponseMessage as NTAGFastReadResponse);
            var responseList = new List<object>();
            foreach(var fastReadResponse in fastReadResponseList)
            {
                // Each payload is expected to deserialize to a TagWriterMessage whose Object is
                // the decoded SLS answer; the as-cast gives null for any other result.
                var message = _deserializer.FromArray(fastReadResponse.data) as TagWriterMessage;
                responseList.Add(message.Object);
            }

            var successResponse = new SLSSettingsGetResponse()
            {
                state = SLSSettingsState.Success
            };

            // The clock field stays null when no clock-read answer was decoded; otherwise
            // seconds_since_1970 is converted back into DateTime ticks, the same unit the
            // request's time field uses.
            var rtcResponse = responseList.OfType<SLSRTCReadResponse>().FirstOrDefault();
            if(rtcResponse != null)
            {
                successResponse.real_time_clock = new SLSSettingsValueRtc()
                {
                    time = TimeStampHelper.ConvertFromUnixTimestamp(rtcResponse.seconds_since_1970).Ticks
                };
            }
            // Each setting is looked up on its own; a setting with no matching answer stays null
            // in the response instead of failing the whole read.
            successResponse.min_required_supply_voltage_in_mv = TryReadIntSettings(SLSSettingsType.min_required_supply_voltage_in_mv, responseList);
            successResponse.supply_voltage_threshold_in_mv = TryReadIntSettings(SLSSettingsType.supply_voltage_threshold_in_mv, responseList);
            successResponse.temperature_warning_threshold_in_celsius = TryReadIntSettings(SLSSettingsType.temperature_warning_threshold_in_celsius, responseList);
            successResponse.motion_detection_pre_alarm_in_msec = TryReadIntSettings(SLSSettingsType.motion_detection_pre_alarm_in_msec, responseList);

            successResponse.motion_detection_full_alarm_in_msec = TryReadIntSettings(SLSSettingsType.motion_detection_full_alarm_in_msec, responseList);
            successResponse.min_required_pressure_to_start_in_bar = TryReadIntSettings(SLSSettingsType.min_required_pressure_to_start_in_bar, responseList);
            successResponse.max_allowed_pressure_for_standby_in_bar = TryReadIntSettings(SLSSettingsType.max_allowed_pressure_for_standby_in_bar, responseList);
            successResponse.pressure_alarm_threshold_in_bar = TryReadIntSettings(SLSSettingsType.pressure_alarm_threshold_in_bar, responseList);

            successResponse.pressure_low_threshold_in_bar = TryReadIntSettings(SLSSettingsType.pressure_low_threshold_in_bar, responseList);
            successResponse.pressure_medium_threshold_in_bar = TryReadIntSettings(SLSSettingsType.pressure_medium_threshold_in_bar, responseList);
            successResponse.backlight_low_threshold_in_bar = TryReadIntSettings(SLSSettingsType.backlight_low_threshold_in_bar, responseList);
            successResponse.backlight_medium_threshold_in_bar = TryReadIntSettings(SLSSettingsType.backlight_medium_threshold_in_bar, responseList);

            successResponse.scba_check_threshold_in_bar = TryReadIntSettings(SLSSettingsType.scba_check_threshold_in_bar, responseList);
            successResponse.scba_check_time_window_to_start_in_sec = TryReadIntSettings(SLSSettingsType.scba_check_time_window_to_start_in_sec, responseList);
            successResponse.scba_check_duration_in_msec = TryReadIntSettings(SLSSettingsType.scba_check_duration_in_msec, responseList);
            successResponse.scba_check_allow_pressure_drop_in_bar = TryReadIntSettings(SLSSettingsType.scba_check_allow_pressure_drop_in_bar, responseList);

            successResponse.backlight_max_timeout_in_msec = TryReadIntSettings(SLSSettingsType.backlight_max_timeout_in_msec, responseList);

             successResponse.scout_mode_working_time_in_sec = TryReadIntSettings(SLSSettingsType.scout_mode_working_time_in_sec, responseList);
             successResponse.scout_mode_pressurized_time_in_sec = TryReadIntSettings(SLSSettingsType.scout_mode_pressurized_time_in_sec, responseList);
             successResponse.max_detected_pressure_in_bar = TryReadIntSettings(SLSSettingsType.max_detected_pressure_in_bar, responseList);

            

            return successResponse;
        }
        /// <summary>
        /// Queues a read of one setting: set is left at its default, unlike the write handler,
        /// which sets it to true.
        /// </summary>
        void AddGetMessage(SLSSettingsType settingsType)
        {
            InitializeMessageItems(new SLSSettingsRequest()
            {
                settings_id = settingsType
            });
        }
        /// <summary>
        /// Takes the first SLSSettingsResponse with the given settings_id, so with duplicate
        /// answers the earliest in responseList wins, and returns null when none matches. Other
        /// answers, such as the clock read, are filtered out by OfType.
        /// </summary>
        SLSSettingsValueInt TryReadIntSettings(SLSSettingsType settingsType, IEnumerable<object> responseList)
        {

            var response = responseList
                .OfType<SLSSettingsResponse>()
                .FirstOrDefault(r => r.settings_id.Equals(settingsType));

            if (response != null)
            {
                return new SLSSettingsValueInt()
                {
                    value = response.AsInt
                };
            }
            return null;
        }
    }
}
