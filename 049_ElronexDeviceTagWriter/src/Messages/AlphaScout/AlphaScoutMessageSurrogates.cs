/*
 * Binds the AlphaScout get-settings, set-settings and read-log commands to surrogates, with one
 * request class and one response class per command, each tagged with its command through the
 * attribute. In every class here both stream methods are empty. A serialized message therefore
 * carries only what the base class adds, and a deserialized message keeps whatever field values it
 * already had. Each class fixes its direction through GetDirection and ignores the command
 * argument, so the direction follows the class and not the command it is asked about.
 */
using Elronex.Device.TagWriter.Messages;
using Elronex.Library.Extensions;
using System.IO;
using static Elronex.Library.Extensions.DateTimeExtensions;
using static Elronex.Library.Extensions.EnumExtensions;
using static Elronex.Library.Extensions.StreamExtensions;

namespace Elronex.Device.TagWriter.Messages.AlphaScout
{
    #region surrogate implementations

    /// <summary>
    /// Its command is one of the negative enum values, which fall outside the byte range used by
    /// the hex command codes.
    /// </summary>
    [AlphaScoutMessageAttribute(AlphaScoutMessageCommand.RequestGetSettings)]
    internal class SurrogateAlphaScoutGetSettingsRequest : AlphaScoutMessageSurrogate<AlphaScoutGetSettingsRequest>
    {
        public override void WriteToStream(AlphaScoutGetSettingsRequest messageData, Stream stream)
        {
            //device sends this bytes to receive current device message -> nothing to write
        }

        public override void ReadFromStream(AlphaScoutGetSettingsRequest messageData, Stream stream)
        {
        }

        protected override MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            // we need to read the response of the device so we make this request to get the "right" surrogate for it
            return MessageDirection.Request;
        }
    }

    /// <summary>
    /// Pairs with the request above. It has the same empty payload handling, and its direction is
    /// fixed to Response.
    /// </summary>
    [AlphaScoutMessageAttribute(AlphaScoutMessageCommand.ResponseGetSettings)]
    internal class SurrogateAlphaScoutGetSettingsResponse : AlphaScoutMessageSurrogate<AlphaScoutGetSettingsResponse>
    {
        public override void WriteToStream(AlphaScoutGetSettingsResponse messageData, Stream stream)
        {
        }

        /// <summary>
        /// Leaves the response object as it was; no settings values are parsed from the stream
        /// here.
        /// </summary>
        public override void ReadFromStream(AlphaScoutGetSettingsResponse messageData, Stream stream)
        {
        }

        protected override MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return MessageDirection.Response;
        }
    }

    /// <summary>
    /// Despite the class name, this surrogate handles AlphaScoutReadLogRequest and pairs with the
    /// read-log response surrogate below.
    /// </summary>
    [AlphaScoutMessageAttribute(AlphaScoutMessageCommand.RequestReadLog)]
    internal class SurrogateAlphaScoutReadLog : AlphaScoutMessageSurrogate<AlphaScoutReadLogRequest>
    {
        public override void WriteToStream(AlphaScoutReadLogRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutReadLogRequest messageData, Stream stream)
        {
        }

        protected override MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return MessageDirection.Request;
        }
    }

    [AlphaScoutMessageAttribute(AlphaScoutMessageCommand.ResponseReadLog)]
    internal class SurrogateAlphaScoutReadLogResponse : AlphaScoutMessageSurrogate<AlphaScoutReadLogResponse>
    {
        public override void WriteToStream(AlphaScoutReadLogResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutReadLogResponse messageData, Stream stream)
        {
        }

        protected override MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return MessageDirection.Response;
        }
    }

    /// <summary>
    /// Set-settings request. The message's fields are not written, so nothing from
    /// AlphaScoutSetSettingsRequest reaches the stream through this class.
    /// </summary>
    [AlphaScoutMessageAttribute(AlphaScoutMessageCommand.RequestSetSettings)]
    internal class SurrogateAlphaScoutSetSettingsRequest : AlphaScoutMessageSurrogate<AlphaScoutSetSettingsRequest>
    {
        public override void WriteToStream(AlphaScoutSetSettingsRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutSetSettingsRequest messageData, Stream stream)
        {
        }

        protected override MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return MessageDirection.Request;
        }
    }

    /// <summary>
    /// Pairs with the set-settings request. Like the other response surrogates here, it returns
    /// Response whatever command is passed.
    /// </summary>
    [AlphaScoutMessageAttribute(AlphaScoutMessageCommand.ResponseSetSettings)]
    internal class SurrogateAlphaScoutSetSettingsResponse : AlphaScoutMessageSurrogate<AlphaScoutSetSettingsResponse>
    {
        public override void WriteToStream(AlphaScoutSetSettingsResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutSetSettingsResponse messageData, Stream stream)
        {
        }

        protected override MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return MessageDirection.Response;
        }
    }
    #endregion surrogate implementations
}
