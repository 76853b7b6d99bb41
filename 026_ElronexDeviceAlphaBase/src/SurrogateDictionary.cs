/*
 * Maps message types to surrogate instances, built at construction by reflecting over this
 * assembly for classes implementing IMessageSurrogate<> that carry a MessageAttribute. Lookup by
 * message object uses its exact runtime type; lookup by bytes asks each registered surrogate
 * whether it recognizes them. Both fall back to the AlphaBaseRawData surrogate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.AlphaBase
{
    public class SurrogateDictionary
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof (SurrogateDictionary));

        internal class SurrogateItem
        {
            public AbstractMessageSurrogate Surrogate { get; set; }
            public Type MessageType { get; set; }

            public Boolean ContainedInStream(Byte[] bytes) 
            {
                return Surrogate.ContainedInStream(bytes);
            }    
            
        }

        private readonly IDictionary<Type, SurrogateItem> _surrogates = new Dictionary<Type, SurrogateItem>();
        private readonly SurrogateItem _unknownMessageSurrogate;

        public SurrogateDictionary(IChecksum checksum)
        {
            _unknownMessageSurrogate = new SurrogateItem
            {
                MessageType = typeof(AlphaBaseRawData),
                Surrogate = new SurrogateAlphaBaseRawData(checksum)
            };
            BuildDictionary(checksum);
        }

        /// <summary>
        /// Returns the first accepting surrogate in Dictionary enumeration order, which is
        /// unspecified, so overlapping recognizers make the result order-dependent.
        /// </summary>
        internal SurrogateItem FindSurrogate(Byte[] bytes)
        {
            foreach (var surrogateItem in _surrogates.Values)
            {
                if (surrogateItem.ContainedInStream(bytes))
                {
                    return surrogateItem;
                }
            }
            return _unknownMessageSurrogate;
        }

        internal SurrogateItem FindSurrogate(Object message)
        {
            // A subclass of a registered message type gets the raw-data surrogate.
            return !_surrogates.ContainsKey(message.GetType()) ? _unknownMessageSurrogate : _surrogates[message.GetType()];
        }

    	private void AddSurrogateToDictionary(Type type, IChecksum checksum)
        {
			// Activator cannot instantiate an open generic type.
			if (type.IsGenericType)
				return;

            // Takes the first generic argument of the first interface GetInterfaces reports.
            var messageType = type.GetInterfaces()[0].GetGenericArguments()[0];
            // First registration wins; later surrogates for the same type are skipped silently.
            if (_surrogates.ContainsKey(messageType))
            {
                return;
            }
            // Requires a public constructor taking IChecksum.
            var isurrogate = (AbstractMessageSurrogate)Activator.CreateInstance(type, checksum);
            Logger.Trace("Surrogate for message {0} found: {1}", messageType, type);
            var surrogate = new SurrogateItem
            {
                Surrogate = isurrogate,
                MessageType = messageType
            };
            _surrogates.Add(messageType, surrogate);
        }

        private void BuildDictionary(IChecksum checksum)
        {
            _surrogates.Clear();
            var interfaceType = typeof(IMessageSurrogate<>);
            

            // Interfaces match by name only, which carries the generic arity suffix.
            foreach (var type in (from type in GetType().Assembly.GetTypes()
                                  where !type.IsInterface && type.GetInterfaces().Any(item=>item.UnderlyingSystemType.Name ==  interfaceType.UnderlyingSystemType.Name) && type.HasAttribute(typeof(MessageAttribute))
                                  select type))
            {
                AddSurrogateToDictionary(type, checksum);
            }
        }

    }
}
