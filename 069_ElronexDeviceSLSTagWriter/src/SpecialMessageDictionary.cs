/*
 * Finds the handler object for special TWN4 requests. At construction it uses reflection to scan
 * its own assembly for concrete, non-generic types that implement an interface named like
 * ISpecialMessage and carry SpecialMessageAttribute. FindMessage matches a request's runtime type
 * against each attribute's Request type and builds a fresh handler. It returns that handler only
 * if the handler accepts the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Device.SLS.TagWriter.SpecialMessages;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.SLS.TagWriter
{
    public class SpecialMessageDictionary
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(SpecialMessageDictionary));

        private readonly IList<Type> _messages = new List<Type>();

        public SpecialMessageDictionary()
        {
            BuildDictionary();
        }

        internal ISpecialMessage FindMessage(ITWN4Message message)
        {
            // When several types name the same Request type, the first in scan order wins. A
            // request type with no match gives null.
            var type = _messages.FirstOrDefault(item => item.GetAttribute<SpecialMessageAttribute>().Request == message.GetType());

            if (type != null)
            {
                // Each handler type needs a constructor that takes the message, and a new instance
                // is made on every call.
                var instance = (ISpecialMessage)Activator.CreateInstance(type, message);

                if (!instance.CanProcess(message))
                {
                    return null;
                }

                return instance;
            }

            return null;
        }

        private void AddMessageToDictionary(Type type)
        {
            if (type.IsGenericType)
            {
                return;
            }

            if (_messages.Contains(type))
            {
                return;
            }

            Logger.Trace("Special Message found: {0}", type);

            _messages.Add(type);
        }

        private void BuildDictionary()
        {
            _messages.Clear();

            var interfaceType = typeof(ISpecialMessage);

            var types =
                GetType().Assembly.GetTypes().Where
                (type =>
                     !type.IsInterface &&
                     !type.IsAbstract &&
                     !type.IsGenericType &&
                     type.GetInterfaces().Any(item => item.UnderlyingSystemType.Name == interfaceType.Name) &&
                     type.HasAttribute(typeof(SpecialMessageAttribute))
                );

            foreach (var type in types)
            {
                AddMessageToDictionary(type);
            }
        }
    }
}
