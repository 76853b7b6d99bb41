namespace Elronex.AlphaService.Service
{
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.ServiceProcess;
    using Elronex.AlphaService;

	[RunInstaller(true)]
    public partial class AlphaServiceInstaller : Installer
    {
        #region other
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
    }
}
