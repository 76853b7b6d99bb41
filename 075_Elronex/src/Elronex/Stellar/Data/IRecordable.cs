/*
 * Marks data that carries a settable DateTime timestamp.
 */
using System;

namespace Elronex.Stellar.Data
	{
	public interface IRecordable
		{
		DateTime TimeStamp { get; set; }
		}
	}
