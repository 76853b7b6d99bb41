/*
 * Thrown by IrAdapter.New when no supported USB infrared adapter matches; the protected
 * constructor lets standard serialization restore it.
 */
using System;
using System.Runtime.Serialization;

namespace Elronex.IrDA {
	[Serializable]
	public class MissingIrAdapterException : Exception {
		public MissingIrAdapterException() {}
		public MissingIrAdapterException(string message) : base(message) {}
		public MissingIrAdapterException(string message, Exception inner) : base(message, inner) {}
		protected MissingIrAdapterException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
