/*
 * Maps message types to the surrogates that read and write them. The constructor scans its own
 * assembly for non-interface types that implement IMessageSurrogate<> and carry
 * TagWriterMessageAttribute, except the raw-data surrogate, and registers one per message type.
 * Lookups by type or object use that map, and lookups by bytes ask each surrogate whether it
 * recognises them. Every miss returns the TWN4RawData fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.SLS.TagWriter
{
    public class SurrogateDictionary
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(SurrogateDictionary));

        private readonly IDictionary<Type, SurrogateItem> _surrogates = new Dictionary<Type, SurrogateItem>();
        /// <summary>
        /// Fallback for unrecognised types and byte streams. It is kept out of the map, so it never
        /// claims bytes ahead of a specific surrogate.
        /// </summary>
        private readonly SurrogateItem _unknownMessageSurrogate = new SurrogateItem { MessageType = typeof(TWN4RawData), Surrogate = new SurrogateTagWriterRawData() };


        public SurrogateDictionary()
        {
            BuildDictionary();
        }

        internal SurrogateItem FindSurrogate(byte[] bytes)
        {
            // The first surrogate that recognises the bytes wins, in the dictionary's enumeration
            // order.
            foreach (SurrogateItem item in _surrogates.Values)
            {
                if (item.ContainedInStream(bytes))
                {
                    return item;
                }
            }

            return _unknownMessageSurrogate;
        }

        internal SurrogateItem FindSurrogate(object message)
        {
            return FindSurrogate(message.GetType());
        }

        internal SurrogateItem FindSurrogate(Type messageType)
        {
            if (!_surrogates.ContainsKey(messageType))
            {
                return _unknownMessageSurrogate;
            }

            return _surrogates[messageType];
        }

        protected void AddSurrogateToDictionary(Type type)
        {
            if (type.IsGenericType)
            {
                return;
            }

            // The key is the first generic argument of the first interface that GetInterfaces
            // returns; for a type whose only interface is IMessageSurrogate<X>, the key is X.
            Type messageType = type.GetInterfaces()[0].GetGenericArguments()[0];

            // A later surrogate for an already registered type is ignored.
            if (_surrogates.ContainsKey(messageType))
            {
                return;
            }

            // The type needs a public parameterless constructor and must derive from
            // AbstractMessageSurrogate, or this line fails.
            AbstractMessageSurrogate surrogate = (AbstractMessageSurrogate)Activator.CreateInstance(type);

            Logger.Trace("Surrogate for message {0} found: {1}", messageType, type);

            _surrogates.Add(messageType, new SurrogateItem { Surrogate = surrogate, MessageType = messageType });
        }

        protected virtual void BuildDictionary()
        {
            _surrogates.Clear();

            var interfaceType = typeof(IMessageSurrogate<>);

            var types =
                GetType().Assembly.GetTypes().Where
                (type =>
                     !type.IsInterface &&
                     type.GetInterfaces().Any(item => item.UnderlyingSystemType.Name == interfaceType.UnderlyingSystemType.Name) &&
                     type.HasAttribute(typeof(TagWriterMessageAttribute)) &&
                     type != _unknownMessageSurrogate.Surrogate.GetType() //should be last
                );

            foreach (var type in types)
            {
                AddSurrogateToDictionary(type);
            }
        }

        internal class SurrogateItem
        {
            public AbstractMessageSurrogate Surrogate { get; set; }

            public Type MessageType { get; set; }

            public bool ContainedInStream(byte[] bytes)
            {
                return Surrogate.ContainedInStream(bytes);
            }
        }
    }
}
