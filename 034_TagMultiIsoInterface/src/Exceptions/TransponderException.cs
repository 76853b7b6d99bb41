/*
 * Exception that carries an ErrorType code. Message is overridden: five of the codes map to fixed
 * texts. The other four fall back to the message given to the constructor, or to the base default
 * text when no message was given.
 */
using System;
using System.Runtime.Serialization;

namespace Tag.MultiIsoInterface.Exceptions
{
    public class TransponderException : Exception
    {
        public TransponderException(ErrorType errorType)
        {
            ReportedError = errorType;
        }

        public TransponderException(ErrorType errorType, string message) : base(message)
        {
            ReportedError = errorType;
        }

        public TransponderException(ErrorType errorType, string message, Exception inner) : base(message, inner)
        {
            ReportedError = errorType;
        }

        public ErrorType ReportedError { get; private set; }

        public override string Message
        {
            get
            {
                // For those five codes, Message ignores any message passed in, although the base
                // class still keeps it.
                switch (ReportedError)
                {
                    case ErrorType.GeneralFailure:
                        return $"General Transponder Failure.";

                    case ErrorType.NoResponseFromTransponder:
                        return $"  No Response From Transponder.";

                    case ErrorType.ParameterOutOfRange:
                        return $"Transponder Parameter Out of Range.";

                    case ErrorType.InvalidBlockFormat:
                        return $"Invalid Block Format";

                    case ErrorType.BadValueOperation:
                        return $"Bad Value Operation.";

                    default:
                        return base.Message;
                }
            }
        }

        public enum ErrorType
        {
            GeneralFailure,
            NoResponseFromTransponder,
            ParameterOutOfRange,
            InvalidBlockFormat,
            BadValueOperation,
            OperationalModeFailure,
            UnknownCommand,
            TransponderCommandFailed,
            InvalidTransponderData
        }

        /// <summary>
        /// Used for deserialization. ReportedError is not restored here, so it stays at
        /// GeneralFailure, the enum's zero value.
        /// </summary>
        protected TransponderException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
