/*
 * Marker message for the end of a message list; it carries no data and serializes to no bytes.
 */
using System.Collections.Generic;
using ELRONEX;

namespace Tag.Domain.TagMessages
{
	public class EndOfTagMessage :  ITagMessage
	{
		public object Data { get { return null; } }

		#region Implementation of ITagMessage

		public List<byte> Bytes { get { return new List<byte>(); } }

		public MessageType MessageType
		{
			get { return MessageType.EndOfList; }
		}
		#endregion
	}
}
