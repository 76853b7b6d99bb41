/*
 * Declares the target device codes and the class attributes that configure surrogates.
 */
using System;

namespace Elronex.Device.TagWriter.Messages
{
    #region targeting

    public enum TargetDevice
    {
        IcmTx = 0x03,
        AlphaScout = 0x04,
        /// <summary>
        /// These aliases share the values 0x03 and 0x04, so formatting one of these values may
        /// produce either name.
        /// </summary>
        FiehawkM7 = IcmTx,
        TG1257 = AlphaScout,
    }

    #endregion targeting

    #region message attributes

    [AttributeUsage(AttributeTargets.Class)]
    internal class AlphaTagMessageAttribute : TagWriterMessageAttribute
    {
        /// <summary>
        /// Every AlphaTag surrogate starts from offset 7, a minimum content length of 31 and the
        /// Data command. Named arguments at the usage site override these, as the data request does
        /// by setting Command to Request and MinContentLength to 1.
        /// </summary>
        public AlphaTagMessageAttribute(params byte[] value)
            : base()
        {
            // library default configuration for icm-tx
            this.Offset = 0x07; // byte user message value offset
            this.ByteValue = value;
            this.MinContentLength = 31;
            this.Command = AlphaTagMessageCommand.Data;
        }

        #region properties

        public byte[] ByteValue { get; set; }

        public int Offset { get; set; }

        public int MinContentLength { get; set; }

        public AlphaTagMessageCommand Command { get; set; }

        #endregion properties
    }

    /// <summary>
    /// Links a request type with its response type on a class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class SpecialMessageAttribute : Attribute
    {
        public Type Request { get; set; }

        public Type Response { get; set; }
    }

    #endregion message attributes
}
