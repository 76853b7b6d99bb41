/*
 * Turns a message type and raw payload read from a tag back into typed message objects, covering
 * every message type the G1TagDomain write methods add, plus the end-of-tag marker.
 */
using System.Collections.Generic;
using Messages.StructMessages;
using Tag.Domain;

namespace Lib.TagManager
{
    public class G1TagParser : Tag.Domain.TagMessages.ITagMessageParser
    {
        /// <summary>
        /// Unrecognised message types fall through the switch and return null, so callers must
        /// handle a null message. Varint types decode from an array copy of the payload through
        /// each type's static parser, while the two Bluetooth struct types take the list directly.
        /// </summary>
        public Tag.Domain.TagMessages.ITagMessage ParseTagMessage(ELRONEX.MessageType messageType, List<byte> data)
        {
            Tag.Domain.TagMessages.ITagMessage message = null;
            switch (messageType)
            {
                case ELRONEX.MessageType.Personnel:
                    message = new Tag.Domain.TagMessages.VarintMessage<ELRONEX.PersonnelTag.Personnel>(ELRONEX.PersonnelTag.Personnel.ParsePersonnel(data.ToArray()), messageType);
                    break;

                case ELRONEX.MessageType.ResourceAssignment:
                    message = new Tag.Domain.TagMessages.VarintMessage<ELRONEX.PersonnelTag.ResourceAssignment>(ELRONEX.PersonnelTag.ResourceAssignment.ParseResourceAssignment(data.ToArray()), messageType);
                    break;
                
                case ELRONEX.MessageType.BluetoothMacAddress:
                    // The MAC and PIN payloads go to their message constructors as read, without
                    // the length and range checks of BluetoothPairingData.
                    message = new Tag.Domain.TagMessages.StructMessage<MacAddressMessage>(new global::Messages.StructMessages.MacAddressMessage(data), messageType);
                    break;
                
                case ELRONEX.MessageType.BluetoothPin:
                    message = new Tag.Domain.TagMessages.StructMessage<PinCodeMessage>(new global::Messages.StructMessages.PinCodeMessage(data), messageType);
                    break;
                
                case ELRONEX.MessageType.SystemConfiguration:
                    message = new Tag.Domain.TagMessages.VarintMessage<ELRONEX.Scba.G1.SystemConfiguration>(ELRONEX.Scba.G1.SystemConfiguration.ParseSystemConfiguration(data.ToArray()), messageType);
                    break;

                case ELRONEX.MessageType.AssetTagInfo:
                    message = new Tag.Domain.TagMessages.VarintMessage<ELRONEX.AssetTagInfo>(ELRONEX.AssetTagInfo.ParseAssetTagInfo(data.ToArray()), messageType);
                    break;
                
                case ELRONEX.MessageType.BluetoothPairingTag:
                    message = new Tag.Domain.TagMessages.VarintMessage<ELRONEX.BluetoothPairingTag.PairingTag>(ELRONEX.BluetoothPairingTag.PairingTag.ParsePairingTag(data.ToArray()), messageType);
                    break;
                
                // EndOfTag carries no payload, so data is ignored for it.
                case ELRONEX.MessageType.EndOfTag:
                   message  = new Tag.Domain.TagMessages.EndOfTagMessage();
                   break;
            }

            // Failures inside the static decoders are not caught here and reach the caller
            // unchanged.
            return message;
        }
    }
}
