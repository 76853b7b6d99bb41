/*
 * At construction, collects each concrete, non-generic ISpecialMessage type in this assembly that
 * carries SpecialMessageAttribute. On request it creates a fresh instance of the first type whose
 * attribute's Request equals the outgoing message's runtime type, passing the message to the
 * constructor. A null result tells the caller to send the message normally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.TagWriter.Messages;
using Elronex.Device.TagWriter.SpecialMessages;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.TagWriter
{
  public class SpecialMessageDictionary
  {
    private static readonly Logger Logger = Elronex.Library.NLogManager.GetLogger(typeof (SpecialMessageDictionary));
    private readonly IList<Type> _messages = new List<Type>();

    public SpecialMessageDictionary()
    {
      BuildDictionary();
    }

    internal ISpecialMessage FindMessage(ITagWriterMessage message)
    {
      // The comparison uses the exact runtime type, so a subclass of a Request type does not
      // match. A new handler instance is created on every call.
      var dict = _messages.FirstOrDefault(item => item.GetAttribute<SpecialMessageAttribute>().Request == message.GetType());
      return dict != null ? (ISpecialMessage) Activator.CreateInstance(dict, message) : null;
    }

    private void AddMessageToDictionary(Type type)
    {
      if (type.IsGenericType)
      {
        // no generics
        return;
      }

      if (_messages.Contains(type))
      {
        // already contained
        return;
      }

      Logger.Trace("Special Message found: {0}", type);
      _messages.Add(type);
    }

    private void BuildDictionary()
    {
      _messages.Clear();

      var interfaceType = typeof (ISpecialMessage);
      // The interface test compares simple names only, so any interface named ISpecialMessage
      // qualifies.
      var types = GetType().Assembly.GetTypes().Where(type => !type.IsInterface
                                                              && !type.IsAbstract
                                                              && !type.IsGenericType
                                                              && type.GetInterfaces().Any(item => item.UnderlyingSystemType.Name == interfaceType.Name)
                                                              && type.HasAttribute(typeof (SpecialMessageAttribute)));

      foreach (var type in types)
      {
        AddMessageToDictionary(type);
      }
    }
  }
}
