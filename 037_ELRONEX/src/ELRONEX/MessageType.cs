namespace ELRONEX {
  //!< Associates a Message object to a tag type
  public enum MessageType {
    /// <summary>
    /// Members after the first take consecutive values, so inserting one in the middle shifts every
    /// later code; append new ones just before INVALID_MSG or give explicit values.
    /// </summary>
    END_OF_TAG_MSG = 0x00,          //!< End Of Tag Message
    BINARY_MSG,                     //!< Binary Message
    LRR_LINK_ID_MSG,                //!< LRR link ID Message
    BT_ADDR_MSG,                    //!< Bluetooth Address Message
    BT_PIN_MSG,                     //!< Bluetooth Pin Message
    M7_ADDRESS_MSG,                 //!< M7 Address Message
    M7_FREQ_TABLE_MSG,              //!< M7 Frequency Table Message
    PERSONNEL_MSG,                  //!< Personnel Message
    CONFIGURATION_MSG,              //!< Instrument Configuration Message
    GX2_CYLINDER_MSG,               //!< GX2 Cylinder Message
    RESOURCE_ASSIGNMENT_MSG,        //!< Resource Assignment
    ASSET_MSG,                      //!< Asset Message
    ASSET_USER_DATA_MSG,            //!< Asset User Data Message
    BT_PAIRING_MSG,                 //!< Bluetooth Pairing Message
    /// <summary>
    /// INVALID_MSG is 14 and stays the last member, so it is above every valid code.
    /// </summary>
    INVALID_MSG,                    //!< Invalid Message
  };

  //! Tag Type enumeration
  public enum TagType {
    /// <summary>
    /// Values are explicit and not contiguous; 0 cannot be retrieved.
    /// </summary>
    RESERVED_TAG      = 0x00,             //!< Reserved Instrument TAG (retrieve tag will fail)
    ISO_ASSET_STANDARD    = 0x03,             //!< Supported Tag Formats  ISO_ASSET_USERDATA
    GX2_CYLINDER_TAG      = 0x06              //!< Supported Tag Formats GX2_CYLINDER_DATA
  };
}
