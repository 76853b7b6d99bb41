namespace ELRONEX{
  //Message/Instruction Definition IDs (Binary Message Type IDs)
  public enum IOLinkMessageType {
    //!< Simple Result Response
    SIMPLE_RESULT = 0x01,        
    /// <summary>
    /// Values are not in declaration order; RTC_DATE (151) is declared last, so look up by value
    /// rather than position.
    /// </summary>
    DEVICE_INFO = 150,
    RTC_TIME = 152,
    TIMEZONE = 153,
    POWER = 154,

    /// <summary> For EGS400 Log Support </summary>
    LOG_INFO        = 10,    /// <summary> For EGS400 Log Support </summary>
    LOG_REQUEST     = 11,    /// <summary> For EGS400 Log Support </summary>
    LOG_DATA        = 12,    /// <summary> For EGS400 Log Support </summary>
    LOG_CONFIG      = 15,    /// <summary> For EGS400 Log Support </summary>
    LOG_EVENT       = 16,    /// <summary> For EGS400 Log Support </summary>
    LOG_PERIODIC    = 17,



    /// <summary> TIC Factory Configuration </summary>
    TIC_FACTORY_CONFIG = 0x02,    /// <summary> TIC User Configuration </summary>
    TIC_USER_CONFIG    = 0x03,    /// <summary> TIC Scene Array </summary>
    TIC_SCENE_ARRAY    = 0x04,

    //Begin G1 Instructions/Message IDs
    /// <summary> Returns the data debug information block </summary>
    G1_TABLE_OF_CONTENTS  = 100,
    /// <summary> Returns the size of storage space used by all logged data </summary>
    G1_LOGGED_DATA        = 101,
    /// <summary> message contains the SOH default configuration settings </summary>
    G1_CONFIGURATION      = 106,
    //End G1 Instructions/Message IDs

    AS_SETTINGS_SCOUT = 200,
    AS_SETTINGS_BASE = 201,
    AS_SETTINGS_MAIN = 202,
    AS_SETTINGS_FACTORY = 203,
    AS_LOGBOOK = 204,

    /// <summary>
    /// This block runs contiguously from 300 to 315; a new entry should take 316 to avoid clashing.
    /// </summary>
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

    RTC_DATE = 151
  };


}
