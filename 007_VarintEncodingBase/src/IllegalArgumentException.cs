/*
 * Exception type that passes a message and an optional inner exception straight to the base
 * Exception.
 */
using System;

namespace VarintEncodingBase
{
    [Serializable]
	public class IllegalArgumentException : Exception 
    {
		public IllegalArgumentException(string message) : base(message) {}
        public IllegalArgumentException(string message, Exception ex) : base(message, ex) {}
	}
}
