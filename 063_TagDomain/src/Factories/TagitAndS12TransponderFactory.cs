/*
 * Creates Tag-it or S12 transponder objects from transponder info, and parses raw tag payloads
 * into tag content. The parser and CRC flag given at construction decide whether payloads go to
 * the CRC16 or the plain skip-list parser. Null, empty or all-zero payloads give empty content,
 * and parse failures are wrapped in TagContentsException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tag.Domain.TagMessages;
using Tag.Domain.Tags;
using Tag.MultiIsoInterface.Exceptions;
using Tag.MultiIsoInterface.Tag;

namespace Tag.Domain.Factories
{
    class TagitAndS12TransponderFactory : ITransponderFactory
    {
        private readonly ITagMessageParser mParser;

        private readonly bool mCrc;

        internal TagitAndS12TransponderFactory(ITagMessageParser parser)
        {
            mParser = parser;
            // Without a flag, payloads are parsed with the plain skip-list parser, not the CRC16
            // one.
            mCrc = false;
        }

        internal TagitAndS12TransponderFactory(ITagMessageParser parser, bool crc)
        {
            mParser = parser;
            mCrc = crc;
        }

        public ITransponder CreateTransponder(IInternalModuleInterface moduleInterface, ITransponderInfo info)
        {
            if ((info.TransponderType == TransponderType.Tag_it_1) ||
                (info.TransponderType == TransponderType.Tag_it_3) ||
                (info.TransponderType == TransponderType.Tag_it_2) ||
                (info.TransponderType == TransponderType.Tag_it_4))
            {
                // A Tag-it type that fails this check is not returned and falls through to the
                // throw below.
                if (TagItTransponderInterface.IsTiTag(info))
                {
                    return new TagItTransponderInterface(moduleInterface, info);
                }
            }
            else if ((info.TransponderType == TransponderType.S12_1) ||
                     (info.TransponderType == TransponderType.S12_2))
            {
                return new S12TransponderInterface(moduleInterface, info);
            }

            throw new TransponderException(TransponderException.ErrorType.TransponderCommandFailed,
                $"Unknown tag type - {info.GetTransponderTypeDescription()}");
        }

        public ITagContent CreateTagContents(byte dfsid, List<byte> payload)
        {
            // A null or empty payload is treated as a blank tag, not as an error.
            if ((null == payload) || (0 == payload.Count))
            {
                return new EmptyTagContent();
            }

            // A payload of only zero bytes also counts as blank and reaches the EmptyTagContent at
            // the end, so {0,0,0} returns empty while {0,5} is parsed.
            if (payload.Any((b)=>(0 != b)))
            {
                try
                {
                    // The DSFID byte is cast straight to ELRONEX.TagType, so an unlisted value still
                    // reaches the parser.
                    return mCrc ? Crc16SkipListTagContent.Parse((ELRONEX.TagType)dfsid, payload, mParser) : 
                        SkipListTagContent.Parse((ELRONEX.TagType)dfsid, payload, mParser);
                }
                catch (Exceptions.TagContentsException)
                {
                    // This is already the domain exception, so it is rethrown unchanged instead of
                    // being wrapped a second time.
                    throw;
                }
                catch (Exception ex)
                {
                    throw new Exceptions.TagContentsException((ELRONEX.TagType)dfsid, "Error parsing tag content", ex);
                }
            }

            return new EmptyTagContent();
        }
    }
}
