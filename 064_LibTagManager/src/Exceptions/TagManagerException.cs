/*
 * Defines the common base exception for this library, with the standard parameterless, message,
 * message-plus-inner and serialization constructors, each forwarding to Exception unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Lib.TagManager.Exceptions
{
    /// <summary>
    /// Generic base for any TagManager related exceptions
    /// </summary>
    [Serializable]
    public class TagManagerException : Exception
    {
        public TagManagerException() { }
        public TagManagerException(string message) : base(message) { }
        public TagManagerException(string message, Exception inner) : base(message, inner) { }
        protected TagManagerException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}
