/*
 * A mutable low/high pair; nothing enforces Low not exceeding High.
 */
using System;


namespace Elronex.Stellar.Limits
{
	public sealed class Range<T>
	{
		public Range(T low, T high)
		{
			Low = low;
			High = high;
		}

		public T Low { get; set; }
		public T High { get; set; }
	}
}
