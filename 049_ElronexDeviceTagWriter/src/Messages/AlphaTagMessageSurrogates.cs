/*
 * Binds each AlphaTag message type to a surrogate. Its attribute supplies the identifying bytes
 * and framing defaults, and its stream methods encode the type's fields into the payload that the
 * base class frames. Several surrogates carry no payload and differ only in their attribute bytes.
 * SurrogateTagWriterDeviceResponse works differently: it matches fixed header patterns instead of
 * attribute bytes and maps an error byte in a reply onto the ErrorCode enum. When no pattern
 * applies, it falls back to the base parse.
 */
using Elronex.Device.TagWriter.Messages;
using Elronex.Library.Extensions;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using static Elronex.Library.Extensions.StreamExtensions;

namespace Elronex.Device.TagWriter.Messages
{
    #region surrogate implementations

    /// <summary>
    /// Passing null as the byte value leaves ByteValue null, so the content is only the Request
    /// command byte, which already meets MinContentLength 1. It also means ContainedInStream always
    /// returns false for this surrogate.
    /// </summary>
    [AlphaTagMessageAttribute(null, Command = AlphaTagMessageCommand.Request, MinContentLength = 1)]
    internal class SurrogateAlphaTagDataRequest : AlphaTagMessageSurrogate<AlphaTagDataRequest>
    {
        public override void WriteToStream(AlphaTagDataRequest messageData, Stream stream)
        {
            //client sends this bytes to receive current alpha tag message -> nothing to write
        }

        public override void ReadFromStream(AlphaTagDataRequest messageData, Stream stream)
        {
        }
    }

    [AlphaTagMessageAttribute(0x46, 0x3A, 0x55)]
    internal class SurrogateAlphaTagUserDefined : AlphaTagMessageSurrogate<AlphaTagUserDefined>
    {
        /// <summary>
        /// Each enum value is truncated to one byte. ReadFromStream must read the three bytes in
        /// this same order.
        /// </summary>
        public override void WriteToStream(AlphaTagUserDefined messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.primary_alarm);
            stream.WriteByte((byte)messageData.appearance);
            stream.WriteByte((byte)messageData.secondary_alarm);
        }

        public override void ReadFromStream(AlphaTagUserDefined messageData, Stream stream)
        {
            messageData.primary_alarm = (AlphaTagUserDefined.AlarmType)stream.ReadByte();
            messageData.appearance = (AlphaTagUserDefined.AppearanceType)stream.ReadByte();
            messageData.secondary_alarm = (AlphaTagUserDefined.AlarmType)stream.ReadByte();
        }
    }

    [AlphaTagMessageAttribute(0x42, 0x3A)]
    internal class SurrogateAlphaTagPreferredBaseStation : AlphaTagMessageSurrogate<AlphaTagPreferredBaseStation>
    {
        public override void WriteToStream(AlphaTagPreferredBaseStation messageData, Stream stream)
        {
            // pad base station to 6 hex digits and write to stream
            string digits = messageData.basestation_id.ToString("X2").PadLeft(6, '0');
            // Writes the low byte first, then SP, then all three bytes from high to low, so the
            // low byte is sent twice. Example: id 0x12AB34 gives digits "12AB34" and the bytes 34
            // SP 12 AB 34. An id above 0xFFFFFF gives more than six digits, and only the first six
            // are used.
            stream.WriteByte(byte.Parse(digits.Substring(4, 2), NumberStyles.AllowHexSpecifier));
            stream.WriteByte(MessageHelper.SP); //empty byte also sent in alpha tag communication
            stream.WriteByte(byte.Parse(digits.Substring(0, 2), NumberStyles.AllowHexSpecifier));
            stream.WriteByte(byte.Parse(digits.Substring(2, 2), NumberStyles.AllowHexSpecifier));
            stream.WriteByte(byte.Parse(digits.Substring(4, 2), NumberStyles.AllowHexSpecifier));
        }

        public override void ReadFromStream(AlphaTagPreferredBaseStation messageData, Stream stream)
        {
            // Skips the leading low byte and the SP, then rebuilds the id from the three bytes
            // high to low. The bytes 34 SP 12 AB 34 give back 0x12AB34.
            stream.Seek(2, SeekOrigin.Current);

            messageData.basestation_id = int.Parse(
                $"{stream.ReadByte():X2}" +  //first digit
                $"{stream.ReadByte():X2}" +  //second digit
                $"{stream.ReadByte():X2}"    //third digit
                , NumberStyles.AllowHexSpecifier);
        }
    }

    [AlphaTagMessageAttribute(0x50, 0x3A)]
    internal class SurrogateAlphaTagTeamName : AlphaTagMessageSurrogate<AlphaTagTeamName>
    {
        private const int MAX_LENGTH = 10;

        /// <summary>
        /// Encodes the name and, while the encoding is longer than 10 bytes, drops one trailing
        /// character and tries again. A null or empty name, or one that shrinks to empty, writes no
        /// payload at all. For example, if each character encodes to one byte, a 12-character name
        /// is cut to its first 10 characters; the base class then pads the content.
        /// </summary>
        public override void WriteToStream(AlphaTagTeamName messageData, Stream stream)
        {
            byte[] bStreamTargetDataToSend = new byte[MAX_LENGTH + 1];

            string teamName = messageData.name;

            while (true)
            {
                if (string.IsNullOrEmpty(teamName))
                {
                    return;
                }

                bStreamTargetDataToSend = MessageHelper.StringToByteArray(teamName); //team names are not for decrypted/crypted protected

                teamName = teamName.Substring(0, teamName.Length - 1);

                if (bStreamTargetDataToSend.Length <= MAX_LENGTH) break;
            }

            stream.Write(bStreamTargetDataToSend, 0, Math.Min(MAX_LENGTH, bStreamTargetDataToSend.Length));
        }

        public override void ReadFromStream(AlphaTagTeamName messageData, Stream stream)
        {
            // Decodes the whole payload from offset 0 and trims whitespace from both ends.
            messageData.name = MessageHelper.ByteArrayToString(stream.ToArray(), 0).Trim();
        }
    }

    /// <summary>
    /// This surrogate and the repeater, pairing and companion surrogates carry no payload. They
    /// share 46 3A, and only their third attribute byte (53, 52, 49, 50) tells them apart.
    /// </summary>
    [AlphaTagMessageAttribute(0x46, 0x3A, 0x53)]
    internal class SurrogateAlphaTagSleep : AlphaTagMessageSurrogate<AlphaTagSleep>
    {
        public override void WriteToStream(AlphaTagSleep messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaTagSleep messageData, Stream stream)
        {
        }
    }

    [AlphaTagMessageAttribute(0x46, 0x3A, 0x52)]
    internal class SurrogateAlphaTagRepeater : AlphaTagMessageSurrogate<AlphaTagRepeater>
    {
        public override void WriteToStream(AlphaTagRepeater messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaTagRepeater messageData, Stream stream)
        {
        }
    }

    [AlphaTagMessageAttribute(0x46, 0x3A, 0x49)]
    internal class SurrogateAlphaTagPairing : AlphaTagMessageSurrogate<AlphaTagPairing>
    {
        public override void WriteToStream(AlphaTagPairing messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaTagPairing messageData, Stream stream)
        {
        }
    }

    [AlphaTagMessageAttribute(0x46, 0x3A, 0x41)]
    internal class SurrogateAlphaTagMotionAlarm : AlphaTagMessageSurrogate<AlphaTagMotionAlarm>
    {
        /// <summary>
        /// Active is sent as 0xAA and inactive as SP. On read, any other byte, including -1 at the
        /// end of the stream, counts as inactive.
        /// </summary>
        private const byte IsActiveFlagSetValue = 0xAA;

        public override void WriteToStream(AlphaTagMotionAlarm messageData, Stream stream)
        {
            stream.WriteByte(messageData.active ? IsActiveFlagSetValue : MessageHelper.SP);
        }

        public override void ReadFromStream(AlphaTagMotionAlarm messageData, Stream stream)
        {
            messageData.active = stream.ReadByte() == IsActiveFlagSetValue;
        }
    }

    [AlphaTagMessageAttribute(0x46, 0x3A, 0x50)]
    internal class SurrogateAlphaTagCompanion : AlphaTagMessageSurrogate<AlphaTagCompanion>
    {
        public override void WriteToStream(AlphaTagCompanion messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaTagCompanion messageData, Stream stream)
        {
        }
    }

    /// <summary>
    /// A separate marker type for the response surrogate. It derives from
    /// TagWriterMessageAttribute, not from AlphaTagMessageAttribute.
    /// </summary>
    internal class TagWriterDeviceResponseAttribute : TagWriterMessageAttribute { }
    [TagWriterDeviceResponseAttribute]
    internal class SurrogateTagWriterDeviceResponse : AlphaTagMessageSurrogate<TagWriterDeviceResponse>
    {
        /// <summary>
        /// Patterns are compared position by position, and null entries match any byte. Index 2 is
        /// checked against the direction values 0x1F (error) and 0x11 (response).
        /// </summary>
        private readonly byte?[] _tagWriterErrorFlags = new byte?[] { null, null, 0x1F }; // 1F = message direction error
        private readonly byte?[] _alphaTagErrorFlags = new byte?[] { null, null, 0x11 }; // 11 = message direction response
        /// <summary>
        /// Also requires bytes 3 to 7 to be 02 72 00 00 00. ContainsAlphaTagAmiError adds the rule
        /// that the total length must be exactly 41.
        /// </summary>
        private readonly byte?[] _alphaTagAmiErrorFlags = new byte?[] { null, null, 0x11, 0x02, 0x72, 0x00, 0x00, 0x00 }; // 72 = 'r' (response)
        /// <summary>
        /// This is a 1-based position. Read skips AlphaTagErrorPosition - 1 = 4 bytes, so the error
        /// code is taken from bytes[4].
        /// </summary>
        private const byte AlphaTagErrorPosition = 5;

        public override void WriteToStream(TagWriterDeviceResponse messageData, Stream stream)
        {
            throw new NotSupportedException("Sending error response to device not supported! Only receivable...");
        }

        public override void ReadFromStream(TagWriterDeviceResponse messageData, Stream stream)
        {
            byte[] bytes = stream.ToArray();
            // Maps the first payload byte to an ErrorCode, or to NONE when no member matches.
            messageData.error_code = GetMatchingErrorCode(bytes[0]);
        }

        /// <summary>
        /// The order matters. A tag writer error (direction 0x1F) is checked first and mapped from
        /// bytes[4], and an AMI reply becomes Other. Anything else, including an AlphaTag error,
        /// goes through the base parse, which calls ReadFromStream only when the header's error
        /// byte is zero.
        /// </summary>
        internal override void Read(object messageData, System.IO.Stream stream)
        {
            if (ContainsTagWriterError(stream.ToArray()))
            {
                (messageData as TagWriterDeviceResponse).error_code = GetMatchingErrorCode(stream.ToArray().Skip(AlphaTagErrorPosition - 1).First());
            }
            else if (ContainsAlphaTagAmiError(stream.ToArray()))
            {
                (messageData as TagWriterDeviceResponse).error_code = TagWriterDeviceResponse.ErrorCode.Other;
            }
            else
            {
                base.Read(messageData, stream);
            }
        }

        internal override bool ContainedInStream(byte[] bytes)
        {
            // Any of the three patterns marks the bytes as a device response. An AlphaTag response
            // also needs a non-zero byte at index 5.
            return ContainsTagWriterError(bytes) || ContainsAlphaTagError(bytes) || ContainsAlphaTagAmiError(bytes);
        }

        private TagWriterDeviceResponse.ErrorCode GetMatchingErrorCode(byte value)
        {
            // Compares the low byte of each enum value with the input and returns the first match
            // in enumeration order.
            foreach (TagWriterDeviceResponse.ErrorCode errCode in Enum.GetValues(typeof(TagWriterDeviceResponse.ErrorCode)))
            {
                if ((byte)errCode == value)
                {
                    return errCode;
                }
            }

            return TagWriterDeviceResponse.ErrorCode.NONE;
        }

        private bool ContainsTagWriterError(byte[] bytes)
        {
            return bytes.Length >= 6 && StartsWith(bytes, _tagWriterErrorFlags);
        }

        private bool ContainsAlphaTagError(byte[] bytes)
        {
            // The minimum length of 6 makes the bytes[5] access valid as well as the three pattern
            // positions.
            return bytes.Length >= 6 && StartsWith(bytes, _alphaTagErrorFlags) && bytes[5] != 0x00;
        }

        private bool ContainsAlphaTagAmiError(byte[] bytes)
        {
            // A length of exactly 41 also guarantees that StartsWith can read all eight pattern
            // positions.
            return bytes.Length == 41 && StartsWith(bytes, _alphaTagAmiErrorFlags);
        }

        /// <summary>
        /// Indexes source without bounds checks, so callers must first make sure it is at least as
        /// long as the pattern.
        /// </summary>
        private bool StartsWith(byte[] source, byte?[] bytesToStartWith)
        {
            for (int i = 0; i < bytesToStartWith.Length; i++)
            {
                if (bytesToStartWith[i] != null && source[i] != (byte)bytesToStartWith[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    [AlphaTagMessageAttribute(0x4E, 0x3A)]
    internal class SurrogateAlphaTagFirefighterName : AlphaTagMessageSurrogate<AlphaTagFirefighterName>
    {
        private const int MAX_LENGTH = 17;

        /// <summary>
        /// Uses the same shortening loop as the team name, but with a 17-byte limit.
        /// </summary>
        public override void WriteToStream(AlphaTagFirefighterName messageData, Stream stream)
        {
            byte[] bStreamTargetDataToSend = new byte[MAX_LENGTH + 1];

            string teamName = messageData.name;

            while (true)
            {
                if (string.IsNullOrEmpty(teamName))
                {
                    return;
                }

                bStreamTargetDataToSend = MessageHelper.StringToByteArray(teamName); //team names are not for decrypted/crypted protected

                teamName = teamName.Substring(0, teamName.Length - 1);

                if (bStreamTargetDataToSend.Length <= MAX_LENGTH) break;
            }

            stream.Write(bStreamTargetDataToSend, 0, Math.Min(MAX_LENGTH, bStreamTargetDataToSend.Length));
        }

        public override void ReadFromStream(AlphaTagFirefighterName messageData, Stream stream)
        {
            messageData.name = MessageHelper.ByteArrayToString(stream.ToArray(), 0).Trim();
        }
    }

    #endregion surrogate implementations
}
