/*
 * Carries a one-byte language identifier that ToByte sends unchanged and Deserialize reads from
 * data[startIndex], with no check on the value.
 */
namespace Elronex.Stellar.Data
{
	public class LanguageParameter : IStellarSerializable
	{
		private readonly byte languageId;

		public LanguageParameter(byte languageId)
		{
			this.languageId = languageId;
		}

		public byte[] ToByte()
		{
			return new[] {languageId};
		}

		public static LanguageParameter Deserialize(byte[] data, int startIndex)
		{
			return new LanguageParameter(data[startIndex]);
		}
	}
}
