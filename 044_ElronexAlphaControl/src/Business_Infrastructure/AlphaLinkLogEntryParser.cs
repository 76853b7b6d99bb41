/*
 * Recognises an entry type from its leading bytes and builds the entry from a shared byte list.
 * The non-generic base exposes IsDefaultMessageParser, CanParseMessage and ParseMessage, so
 * parsers for different entry types can be handled the same way. The generic class takes its
 * identifier and match mode from the AlphaLinkLogIdentifier attribute on T, and each concrete
 * parser only fixes T. Parsing creates a fresh T and lets it consume its own length from the front
 * of the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NLog;

using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    internal abstract class AbstractAlphaLinkLogEntryParser : IAbstractAlphaLinkLogEntryParser
    {
        protected Logger Logger { get; private set; }

        protected AbstractAlphaLinkLogEntryParser()
        {
            // The logger is named after the concrete parser type, not after this base class.
            Logger = NLogManager.GetLogger(GetType());
        }

        public abstract Boolean IsDefaultMessageParser { get; }
        public abstract IAlphaLinkLogEntry ParseMessage(List<byte> messageData);
        public abstract Boolean CanParseMessage(List<byte> bytes);
    }

    internal abstract class AlphaLinkLogEntryParser<T> : AbstractAlphaLinkLogEntryParser, IAlphaLinkLogEntryParser<T> where T : IAlphaLinkLogEntry
    {
        /// <summary>
        /// Compiled once per closed generic type. T needs a public parameterless constructor, or
        /// building this delegate fails when the type is first initialised.
        /// </summary>
        static readonly Func<T> CreateNew = Expression.Lambda<Func<T>>(Expression.New(typeof(T).GetConstructor(Type.EmptyTypes))).Compile();
        protected byte[] ident;
        protected AlphaLinkLogIdentifierAttribute.IdentifierMustBe identCheck;
        protected List<Byte> excludedIdentifier;

        protected AlphaLinkLogEntryParser()
        {
            // Reads the attribute from the generic argument of the direct base type, so a concrete
            // parser must derive directly from AlphaLinkLogEntryParser<T>. With one more level of
            // inheritance this would inspect the wrong base.
            AlphaLinkLogIdentifierAttribute attr = GetType().BaseType.GetGenericArguments()[0].GetAttribute<AlphaLinkLogIdentifierAttribute>();
            ident = attr.Identifier;
            identCheck = attr.IdentifierCheck;
        }

        /// <summary>
        /// True only for a NotUsed entry type; CanHandleMessage returns false for such a parser.
        /// </summary>
        public Boolean IsDefaultParser
        {
            get { return identCheck == AlphaLinkLogIdentifierAttribute.IdentifierMustBe.NotUsed; }
        }

        public Boolean CanHandleMessage(List<Byte> message)
        {
            switch (identCheck)
            {
                // Every identifier byte must equal the start of the message. The end-of-log check
                // needs four 0xFF bytes, while a single 00 matches the empty entry. A message
                // shorter than the identifier never matches.
                case AlphaLinkLogIdentifierAttribute.IdentifierMustBe.ExactlySame:
                    if ((ident == null) || (ident.Length == 0))
                    {
                        return true;
                    }
                    else if (ident.Length > message.Count)
                    {
                        return false;
                    }
                    else
                    {
                        for (var i = 0; i < ident.Length; ++i)
                        {
                            if (ident[i] != message[i])
                            {
                                return false;
                            }
                        }
                        return true;
                    }

                // Only the first byte is compared, as a lower bound: 0x80 through 0xFF all pass.
                // That includes a message starting with 0xFF, which can also satisfy the
                // end-of-log identifier.
                case AlphaLinkLogIdentifierAttribute.IdentifierMustBe.SameOrAbove:
                    if ((ident == null) || (ident.Length == 0))
                    {
                        return true;
                    }
                    else
                    {
                        return ident[0] <= message[0];
                    }
            }

            return false;
        }

        /// <summary>
        /// The entry copies and removes its own Length bytes from logData, which is how
        /// ParseLogData moves forward.
        /// </summary>
        public virtual IAlphaLinkLogEntry Parse(List<Byte> logData)
        {
            var logEntry = CreateNew();
            logEntry.SetLogEntryData(logData);
            return logEntry;
        }

        #region IAlphaLinkLogEntryParser implementation

        public override bool IsDefaultMessageParser { get { return IsDefaultParser; } }

        public override Boolean CanParseMessage(List<byte> bytes)
        {
            return CanHandleMessage(bytes);
        }

        public override IAlphaLinkLogEntry ParseMessage(List<byte> messageData)
        {
            return Parse(messageData);
        }

        #endregion
    }

    /// <summary>
    /// Each concrete parser only binds T; its identifier and length come from the attribute on that
    /// entry class.
    /// </summary>
    internal class AlphaLinkLogUnknownEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogUnknownEntry>
    {
    }

    internal class AlphaLinkLogEmptyEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogEmptyEntry>
    {
    }

    internal class AlphaLinkLogEndOfLogEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogEndOfLogEntry>
    {
    }

    internal class AlphaLinkLogSessionStartEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogSessionStartEntry>
    {
    }

    internal class AlphaLinkLogTagNameEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogTagNameEntry>
    {
    }

    internal class AlphaLinkLogTeamNameEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogTeamNameEntry>
    {
    }

    internal class AlphaLinkLogSerialIdEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogSerialIdEntry>
    {
    }

    internal class AlphaLinkLogSpecialFunctionModeEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogSpecialFunctionModeEntry>
    {
    }

    internal class AlphaLinkLogErrorEntryEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogErrorEntryEntry>
    {
    }

    internal class AlphaLinkLogNewCalibrationForPressureEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogNewCalibrationForPressureEntry>
    {
    }

    internal class AlphaLinkLogTimeFromBasestationEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogTimeFromBasestationEntry>
    {
    }

    internal class AlphaLinkLogPeriodicalEntryParser : AlphaLinkLogEntryParser<AlphaLinkLogPeriodicalEntry>
    {
    }
}
