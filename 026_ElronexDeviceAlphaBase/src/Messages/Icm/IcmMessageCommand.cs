namespace Elronex.Device.AlphaBase.Messages.Icm
{
    internal enum IcmMessageCommand
    {
        /// <summary>
        /// Codes 0x90 and higher, and 0xA0 to 0xA5, are one range, and 0x20 to 0x2B are another.
        /// Requests in the high range are answered by responses in the low range, for example
        /// FirefighterNameRequest 0x92 with FirefighterNameResponse 0x22.
        /// </summary>
        Ack = 0x90,
        ///<summary>
        /// <para>Request: Empty</para>
        /// <para>Response: Content.First4BytesOfIcmMessageContent as string</para>
        ///</summary>
        FirefighterNameRequest = 0x92,
        ///<summary>
        /// <para>Request: Empty</para>
        /// <para>Response: SerialNumberMessageContent and optional SettingsMessageContent</para>
        ///</summary>
        SerialNumberAndSettingsRequest = 0x93,
        ///<summary>
        /// <para>Request: Empty</para>
        /// <para>Response: Content.First2BytesOfIcmMessageContent as positive short</para>
        ///</summary>
        JumpseatPositionRequest = 0x94,
        /// <summary>
        /// The date and time pair runs the other way: the request is 0x2A in the low range and the
        /// response is 0xA0.
        /// </summary>
        DateTimeInformationResponse = 0xA0,
        /// <summary>
        /// Logoff through ResetHome take consecutive codes 0xA1 to 0xA5, so inserting a value
        /// between them would shift the codes on the wire.
        /// </summary>
        Logoff = 0xA1,
        Evacuate = 0xA2,
        ManualPass = 0xA3,
        ResetEvacuation = 0xA4,
        ResetHome = 0xA5,
        /// <summary>
        /// <para>Request: Empty</para>
        /// <para>Response: Empty</para>
        /// </summary>
        IcmStatus = 0x20,
        /// <summary>
        /// <para>Request: One or more of IcmStatusValues OR'ed together</para>
        /// <para>Response: Empty</para>
        /// </summary>
        IcmStatusResponse = 0x21,
        /// <summary>
        /// <para>Request: StringMessageContent</para>
        /// <para>Response: Empty</para>
        /// </summary>
        FirefighterNameResponse = 0x22,
        /// <summary>
        /// <para>Request: SerialNumberMessageContent, SettingsMessageContent, BatteryMessageContent, StateOfHealthMessageContent</para>
        /// <para>Response: Empty</para>
        /// </summary>
        SerialNumberAndSettingsResponse = 0x23,
        /// <summary>
        /// <para>Request: Content.First2BytesOfIcmMessageContent as positive short</para>
        /// <para>alternative: JumpSeatPositionsMessageContent</para>
        /// <para>Response: Empty</para>
        /// </summary>
        JumpseatPositionResponse = 0x24,
        /// <summary>
        /// Goes with DateTimeInformationResponse 0xA0, not with a code in the 0x9x range.
        /// </summary>
        DateTimeInformationRequest = 0x2A,
        /// <summary>
        /// <para>Request: Content.First2BytesOfIcmMessageContent as positive short</para>
        /// <para>Response: Empty</para>
        /// </summary>
        LogoffRequest = 0x2B,
    }
}
