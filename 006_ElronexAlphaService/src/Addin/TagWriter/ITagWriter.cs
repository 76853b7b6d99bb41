/*
 * Contract the manager uses to list writers, find them by serial number, connect them and dispose
 * them.
 */
namespace Elronex.AlphaService.Addin.TagWriter
{
	/// <summary>
	/// TagWriter wrapper
	/// </summary>
	public interface ITagWriter : System.IDisposable
	{
		string SerialNumber { get; }
		string Description { get; }
		string ConnectedEndPoint { get; }
		System.IntPtr Handle { get; }

		void ConnectToEndpoint(string senderEndpoint);
		int Index { get; }
	}
}
