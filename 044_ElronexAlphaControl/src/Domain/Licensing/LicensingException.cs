/*
 * Exception type for licensing failures, with the usual message and inner-exception constructors.
 * Because it is serializable, it also has the protected constructor the runtime uses to rebuild it
 * from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace Elronex.AlphaControl.Domain.Licensing
{
    [Serializable]
    public class LicensingException : Exception
    {
        #region Constructors

        public LicensingException()
        {
        }

        public LicensingException(string message) : base(message)
        {
        }

        public LicensingException(string message, Exception inner) : base(message, inner)
        {
        }

        protected LicensingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
