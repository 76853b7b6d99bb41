/*
 * Exception for licensing failures, with the standard message and inner-exception constructors
 * plus the protected one that rebuilds it during deserialization.
 */
namespace Elronex.Library.Licensing
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class LicensingException : Exception
    {
        #region Constructors (4) 

        // Public Constructors (3) 

        public LicensingException()
            : base() { }

        public LicensingException(string message)
            : base(message) { }

        public LicensingException(string message, Exception inner)
            : base(message, inner) { }

        // Protected Constructors (1) 

        protected LicensingException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        #endregion
    }
}
