/*
 * Wraps a GlobalAssetTag as a tag message of type GalTag, built either from an existing tag or by
 * parsing raw bytes.
 */
using System.Collections.Generic;
using ELRONEX.GlobalAssetTag;
using ELRONEX;

namespace Tag.Domain.TagMessages
{
	public class GlobalAssetTagMessage : ITagMessage
	{
		private readonly GlobalAssetTag mAssetTagMessage;

		public GlobalAssetTag AssetTag{get { return mAssetTagMessage; }}

		#region Implementation of ITagMessage

		/// <summary>
		/// A new list is built from ToByteArray(4) on every read, so changing it does not alter the
		/// tag.
		/// </summary>
		public List<byte> Bytes{get { return new List<byte>(mAssetTagMessage.ToByteArray(4)); }}

		public MessageType MessageType{ get { return MessageType.GalTag;}}

		#endregion

		public GlobalAssetTagMessage(GlobalAssetTag tag)
		{
			mAssetTagMessage = tag;
		}

		public GlobalAssetTagMessage(byte[] bytes)
		{
			mAssetTagMessage = GlobalAssetTag.ParseTag(bytes);
		}
	}
}
