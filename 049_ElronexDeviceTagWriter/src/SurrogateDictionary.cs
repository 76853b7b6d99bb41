/*
 * Maps message types to surrogates that read and write them; the map is built by reflection over
 * this assembly at construction. Outgoing objects are looked up by exact type. Incoming bytes are
 * offered to each surrogate's ContainedInStream in turn, and the first surrogate that claims them
 * wins. Anything unmatched falls back to the TagWriterRawData surrogate, so neither lookup returns
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.TagWriter
{
  public class SurrogateDictionary
  {
    internal class SurrogateItem
    {
      public AbstractMessageSurrogate Surrogate { get; set; }

      public Type MessageType { get; set; }

      public bool ContainedInStream(byte[] bytes)
      {
        return Surrogate.ContainedInStream(bytes);
      }
    }

    private static readonly Logger Logger = Elronex.Library.NLogManager.GetLogger(typeof (SurrogateDictionary));
    private readonly IDictionary<Type, SurrogateItem> _surrogates = new Dictionary<Type, SurrogateItem>();
    private readonly SurrogateItem _unknownMessageSurrogate = new SurrogateItem { MessageType = typeof (TagWriterRawData), Surrogate = new SurrogateTagWriterRawData() };

    public SurrogateDictionary()
    {
      BuildDictionary();
    }

    internal IEnumerable<AbstractMessageSurrogate> Items
    {
      get { return _surrogates.Values.Select(item => item.Surrogate); }
    }

    internal SurrogateItem FindSurrogate(byte[] bytes)
    {
      // The first surrogate that accepts the bytes wins, so overlapping patterns are resolved by
      // the dictionary's enumeration order.
      foreach (var kvp in _surrogates.Values)
      {
        if (kvp.ContainedInStream(bytes))
        {
          return kvp;
        }
      }

      return _unknownMessageSurrogate;
    }

    internal SurrogateItem FindSurrogate(object message)
    {
      return !_surrogates.ContainsKey(message.GetType()) ? _unknownMessageSurrogate : _surrogates[message.GetType()];
    }

    private void AddSurrogateToDictionary(Type type)
    {
      if (type.IsGenericType)
      {
        // no generics
        return;
      }

      // Takes the message type from the first generic argument of the first interface the
      // surrogate implements. That interface is expected to be IMessageSurrogate<T>.
      var messageType = type.GetInterfaces()[0].GetGenericArguments()[0];
      // The first surrogate registered for a message type keeps it; later ones for the same type
      // are ignored.
      if (_surrogates.ContainsKey(messageType))
      {
        // already contained
        return;
      }

      var newInstance = (AbstractMessageSurrogate) Activator.CreateInstance(type);
      Logger.Trace("Surrogate for message {0} found: {1}", messageType, type);
      _surrogates.Add(messageType, new SurrogateItem { Surrogate = newInstance, MessageType = messageType });
    }

    private void BuildDictionary()
    {
      _surrogates.Clear();

      var interfaceType = typeof (IMessageSurrogate<>);
      var types = GetType().Assembly.GetTypes().Where(type => !type.IsInterface
                                                              && type.GetInterfaces().Any(item => item.UnderlyingSystemType.Name == interfaceType.UnderlyingSystemType.Name)
                                                              && type.HasAttribute(typeof (TagWriterMessageAttribute)));

      // The device response surrogate is registered before all others. The loop below then skips
      // it as a duplicate.
      var deviceResponse = types.FirstOrDefault(type => type == typeof (SurrogateTagWriterDeviceResponse));
      if (deviceResponse != null)
      {
        AddSurrogateToDictionary(deviceResponse);
      }

      foreach (var type in types)
      {
        AddSurrogateToDictionary(type);
      }
    }
  }
}
