namespace Elronex.AlphaService.Service
{
	using System.Configuration.Install;
	using System.ComponentModel;
	using System.ServiceProcess;

	public partial class AlphaServiceInstaller : Installer
    {
        /// <summary>
        /// Sets up how the service is registered: one process installer and one service installer,
        /// both added to Installers so installation picks them up.
        /// </summary>
        public AlphaServiceInstaller()
        {
			this.InitializeComponent();

			// The service process runs under the local system account, so no user credentials are
			// asked for at install time.
			ServiceProcessInstaller serviceProcessInstaller = new ServiceProcessInstaller
			{
				Account = ServiceAccount.LocalSystem
			};

			// Automatic start type makes Windows launch the service at boot without a manual
			// start.
			ServiceInstaller serviceInstaller = new ServiceInstaller
			{
				StartType = ServiceStartMode.Automatic,
				ServiceName = "A2SERVICE",
				DisplayName = "A2Service",
				Description = "Service to communicate with the alphaScout, alphaTag and alphaBaseStation"
			};

			this.Installers.Add(serviceProcessInstaller);
			this.Installers.Add(serviceInstaller);
		}

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && (this.components != null))
				{
					this.components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		#region Component Designer generated code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode muss nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
