namespace Elronex.Device.AlphaBase.Messages
{
    // Custom attribute to indicate the byte value of this IcmStatus payload
    public class IcmStatusPayloadContentAttribute : System.Attribute
    {
        /// <summary>
        /// The byte fixes one value per IcmStatus payload type, from 0 to 255.
        /// </summary>
        public IcmStatusPayloadContentAttribute(byte messageType)
        {
            MessageType = messageType;
        }
        public byte MessageType { get; set; }
    }
}
