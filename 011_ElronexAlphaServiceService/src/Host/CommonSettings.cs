namespace Elronex.AlphaService
{
	using Elronex.AlphaService.Contracts;
	using Elronex.Library;
	using Elronex.Library.Settings;

	/// <summary>
	/// Section "Common" of the service's settings file.
	/// </summary>
	[Setting(Name = "Common")]
	public class CommonSettings : ICommonSettings
	{
		private string _uniqueSystemId;

		/// <summary>
		/// The node id of this service in the peer network: the id of this computer (the client
		/// takes it as its local service). Set only where a second service runs on one computer.
		/// </summary>
		[Setting]
		public string UniqueSystemId
		{
			get { return string.IsNullOrWhiteSpace(_uniqueSystemId) ? Computer.UniqueIdOfComputer().ToString() : _uniqueSystemId; }
			set { _uniqueSystemId = value; }
		}

		[Setting(DefaultValue = false)]
		public bool SkipFtdiCheck { get; set; }
	}
}
