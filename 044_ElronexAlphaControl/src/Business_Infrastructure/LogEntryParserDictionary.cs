/*
 * Chooses a parser for a raw log-entry message. The constructor finds every concrete
 * IAbstractAlphaLinkLogEntryParser in this assembly by reflection and separates out a default
 * parser and an end-of-log parser. A lookup then tries the end-of-log parser, then the rest in
 * discovery order, and finally the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elronex.AlphaControl.Business_Infrastructure
{
  internal class LogEntryParserDictionary
  {
    readonly IAbstractAlphaLinkLogEntryParser unknownEntryParser;
    readonly IAbstractAlphaLinkLogEntryParser logEndEntryParser;
    readonly List<IAbstractAlphaLinkLogEntryParser> parserDictionary = new List<IAbstractAlphaLinkLogEntryParser>();

    public LogEntryParserDictionary()
    {
      // Each parser type must have a public parameterless constructor, or Invoke is called on a
      // null constructor.
      var parsers = GetType().Assembly.GetTypes()
          .Where(type => !type.IsInterface && !type.IsAbstract && typeof(IAbstractAlphaLinkLogEntryParser).IsAssignableFrom(type))
          .Select(x => x.GetConstructor(Type.EmptyTypes).Invoke(new object[] { }))
          .OfType<IAbstractAlphaLinkLogEntryParser>()
          .ToList();

      this.unknownEntryParser = parsers.FirstOrDefault(x => x.IsDefaultMessageParser);
      // The end-of-log parser is the first one that accepts four 0xFF bytes.
      this.logEndEntryParser = parsers.FirstOrDefault(x => x.CanParseMessage(new List<byte>() { 0xff, 0xff, 0xff, 0xff }));
      this.parserDictionary = new List<IAbstractAlphaLinkLogEntryParser>(parsers.Where(x => x != this.unknownEntryParser && x != this.logEndEntryParser));
    }

    public IAbstractAlphaLinkLogEntryParser GetLogEntryParserForMessage(List<byte> message)
    {
      // This check runs before the general list, so a message the end parser accepts goes to it
      // even if another parser would also accept it.
      if (this.logEndEntryParser.CanParseMessage(message))
      {
        return this.logEndEntryParser;
      }

      IAbstractAlphaLinkLogEntryParser parser = this.parserDictionary.FirstOrDefault(x => x.CanParseMessage(message));
      if (parser == null)
      {
        // The fallback is null if no parser declared itself the default.
        parser = this.unknownEntryParser;
      }

      return parser;
    }
  }
}
