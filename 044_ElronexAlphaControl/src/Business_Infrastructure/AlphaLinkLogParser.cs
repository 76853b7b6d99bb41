/*
 * Defines the attribute that describes an entry's identifier bytes, match mode and length, and the
 * base class every entry derives from. An entry reads its Length from its own type's attribute
 * when it is constructed, and later takes exactly that many bytes from the front of the shared
 * list.
 */
using System;
using System.Linq;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    internal class AlphaLinkLogIdentifierAttribute : Attribute
    {
        public enum IdentifierMustBe
        {
            ExactlySame,
            SameOrAbove,
            NotUsed
        }
        public AlphaLinkLogIdentifierAttribute(params byte[] identifier)
        {
            Identifier = identifier;
            IdentifierCheck = IdentifierMustBe.ExactlySame;
            Length = 4;
        }

        public byte[] Identifier { get; private set; }
        public IdentifierMustBe IdentifierCheck { get; set; }

        public int Length { get; set; }
    }

    internal abstract class AlphaLinkLogEntry : IAlphaLinkLogEntry
    {
        protected AlphaLinkLogEntry()
        {
            Length = GetType().GetAttribute<AlphaLinkLogIdentifierAttribute>().Length;
        }
        public byte[] Data { get; private set; }
        public int Length { get; private set; }
        public bool HasData { get { return Data != null; } }

        public void SetLogEntryData(System.Collections.Generic.List<byte> logData)
        {
            // Removing the bytes is what advances parsing. If fewer than Length bytes remain,
            // GetRange throws, and the exception leaves this call.
            Data = logData.GetRange(0, Length).ToArray();
            logData.RemoveRange(0, Length);
        }

        /// <summary>
        /// The clone gets its own copy of Data. Other state, such as a periodical entry's
        /// MinuteOffset, is not carried over.
        /// </summary>
        public IAlphaLinkLogEntry Clone()
        {
            var clone = (IAlphaLinkLogEntry)GetType().GetConstructor(Type.EmptyTypes).Invoke(new object[0]);
            clone.SetLogEntryData(Data.ToList());
            return clone;
        }
    }
}
