/*
 * Assigns numeric codes to the record kinds exchanged over the link, and to the request verbs used
 * with them. The record codes are grouped by device family into separate ranges: 1 to 17 for the
 * simple result and TIC records, 100s for G1, 150s for system records, then 200s, 300s, 400s and
 * 500s for the other families. No two members share a value.
 */
using System.Xml.Serialization;

namespace ELRONEX
{
    public enum IOLinkMessageType
    {
        //Message which is a zero length simple response (i.e. a 16 bit status code with no other data payload should just return this message type
        SIMPLE_RESULT = 1,

        //System-Common Records
        DEVICE_INFO = 150,
        RTC_DATE = 151,
        RTC_TIME = 152,
        TIMEZONE = 153,
        POWER = 154,

        //TIC Records
        LOG_INFO = 10,
        LOG_REQUEST = 11,
        LOG_DATA = 12,
        LOG_CONFIG = 15,
        LOG_EVENT = 16,
        LOG_PERIODIC = 17,
        /// <summary>
        /// Declaration order does not matter, so these take 2 to 4 even though they are listed
        /// after 10 to 17.
        /// </summary>
        TIC_FACTORY_CONFIG = 2,
        TIC_USER_CONFIG = 3,
        TIC_SCENE_ARRAY = 4,

        //V7 (G1/MMInfo) Records - Used verbatim
        G1_TABLE_OF_CONTENTS = 0100,
        /// <summary>
        /// The 0100 above is a decimal literal in C#, so the table of contents is 100, and 102 to
        /// 105 are left unused.
        /// </summary>
        G1_LOGGED_DATA = 101,
        G1_CONFIGURATION = 106,
        G1_RESOURCE = 107,
        G1_PERSONNEL = 108,
        //Old APEX 3G Reusuable Records
        AS_SETTINGS_SCOUT = 200,
        AS_SETTINGS_BASE = 201,
        AS_SETTINGS_MAIN = 202,
        AS_SETTINGS_FACTORY = 203,
        AS_LOGBOOK = 204,

        //A4X/A5X/BT (v9) 
        A4X_A5X_BT_INST_CFG = 300,
        A4X_A5X_BT_SENSOR_CFG = 301,
        A4X_A5X_BT_INST_STATUS = 302,
        A4X_A5X_BT_SENSOR_STATUS = 303,
        A4X_A5X_BT_INST_EVENT = 304,
        A4X_A5X_BT_SENSOR_EVENT = 305,
        A4X_A5X_BT_PING = 306,
        A4X_A5X_BT_PAIR_INDICATOR = 307,
        A4X_A5X_BT_EVACUATE = 308,
        A4X_A5X_BT_CFG_CHANGE_REQ = 309,
        A4X_A5X_BT_PURPOSEFUL_DISCONNECT = 310,
        A4X_A5X_BT_CLEAR_UNSENT_ALARMS = 311,
        A4X_A5X_BT_ATMOSPHERIC_SAMPLING = 312,
        A4X_A5X_BT_DATE_TIME = 313,
        A4X_A5X_BT_VALIDATE_PASSWORD = 314,
        A4X_A5X_BT_LOG = 315,

        //M1 - used verbatim
        M1_EXTENDED_DEVICE_INFO = 400,
        M1_SYSTEM_CONFIGURATION = 401,
        M1_STORAGE_ACCESS = 402,
        M1_EVENT_LOG_INFO = 403,
        M1_EVENT_LOG_DATA = 404,
        M1_EVENT_LOG_ERASE = 405,
        M1_BATTERY_DIAGNOSTICS = 406,
        M1_FACTORY_DEFAULTS = 407,
        M1_SERVICE_TIME = 408,
        M1_PRESSURE_SENSOR_ZERO_OFFSET = 409,
        M1_MODE_CHANGE = 410,
        M1_SET_REGION_DEFAULTS = 411,

        //Lunar - used verbatim
        LUNAR_DEVICE_INFO = 500,
        LUNAR_SYSTEM_CONFIGURATION = 501,
        LUNAR_SCBA_INFO = 502,
        LUNAR_SCBA_STATUS = 503,
        LUNAR_SCBA_ALERT_REQUEST = 504
    };

    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no named verb.
    /// </summary>
    public enum IOLinkRestType
    {
        GET = 1,
        SET = 2,
        POST = 3,
        REPLY = 4,
        SUBSCRIBE = 5,
        UNSUBSCRIBE = 6
    };
}
