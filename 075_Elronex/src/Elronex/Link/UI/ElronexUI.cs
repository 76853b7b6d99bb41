using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using Microsoft.Reporting.WinForms;
using Nevron.UI.WinForm;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Elronex.Trace;
using Elronex.Internationalization;
using Elronex.Link.Sessions;
using Elronex.AutoUpdater;
using Elronex.Extensions;
using Elronex.Detector;
using Elronex.Link.Properties;
using Elronex.Link.Configuration;
using Elronex.Stellar.Data;
using Elronex.Link.Construction;

namespace Elronex.Link.UI
{
    /// <summary>
    /// Easier hooking up of events. Inherit from this class on each UI form.
    /// </summary>
    public class ElronexUI : NForm
	{
		internal const string ApplicationVersion = "2.0";
		private const string UPDATE_SERVER = "http://updates.example/SoftwareUpdates";
		internal const string CompanyURL = "www.vendor.example";
		private const PredefinedFrame FrameChrome = PredefinedFrame.VistaPlus;
		private const string UPDATE_PACKAGE_NAME = "ElronexLink";
		private static IAppUpdater updater;
		private System.ComponentModel.IContainer components = null;

		public ElronexUI()
		{
			if (!DesignMode)
			{
				OnStartup();
			}
			InitializeComponent();
			InitWindowStyle();
		}

		public bool DesignMode
		{
			get { return Process.GetCurrentProcess().ProcessName == "devenv"; }
		}

		protected void CheckForUpdate()
		{
			IUpdateCheck available;

			try
			{
				available = updater.CheckForUpdateBlocking();

				if (available.UpdateAvailable)
				{
					// There is an update available
					var message = ResourceStrings.GetString("CHECK_FOR_UPDATE");
					var caption = ResourceStrings.GetString("resUpdate");
					var icon = NSystemImages.Question;
					var dresult = (DialogResult)NMessageBoxFactory.GetYesNoBox(this, message, caption, icon).Show();

					if (dresult == DialogResult.Yes)
					{
						 var pUpdate = updater.PrepareUpdate(available);
						var installUpdate = updater.ApplyPreparedUpdateBlocking(pUpdate);

						// We have to use a separate thread to 
						// launch the Update application since we need to exit 
						// this application.	
						new Thread((() =>
						{
							Thread.Sleep(1000);
							ElronexUI.updater.LaunchInstalledUpdate(installUpdate);
						})).Start();

						this.Close();
					}
				}
				else
				{
					//There is no update available
					var message = ResourceStrings.GetString("UPDATE_UNAVAILABLE");
					NMessageBoxFactory.GetOkBox(this, message).Show();
				}
			}

			// There is no network connection or if update server is unavailable. 
			catch (Exception ex)
			{
				Logger.WriteLine(String.Format("EXCEPTION:{0} \n {1}", ex.Message, ex.StackTrace));
				var message = ResourceStrings.GetString("UPDATE_SERVER_UNAVAILABLE");
				NMessageBoxFactory.GetOkBox(this, message).Show();
			}
		}

		private static void OnStartup()
		{
			updater = AppUpdaterBuilder.BuildApplicationUpdater(UPDATE_PACKAGE_NAME, UPDATE_SERVER);

			// Clean up from any previous updates
			if (updater.OldUpdateExists)
			{
				updater.RemoveUpdateTempFiles();
			}
		}

		public delegate void SettingsChangedHandler(Type updateType);

		public static event SettingsChangedHandler OnSettingsChanged;

		protected void InitWindowStyle()
		{
			this.SizeGripStyle = SizeGripStyle.Hide;
			var appearance = NUIManager.GetPredefinedFrame(FrameChrome);
			FrameAppearance = appearance;

			SetWindowText(ApplicationVersion);
			ShowCaptionImage = true;
			this.StartPosition = FormStartPosition.CenterScreen;

			// DO A CHECK FOR THE CURRENT SELECTED LANGUAGE OF THE APPLICATION.
			// INITIALLY THE CHECK WILL BE BASED ON THE CURRENT CULTURE INFO.
			// SO IF THE CURRENT CULTURE IS A JAPANESE, LETS CHECK IF JAPANESE
			// FONT FOR THE APPLICATION IS PROPERLY SET, ELSE CHOOSE A DEFAULT
			// FONT AS CHOSEN IN THE APP.CONFIG.
			Font font;
			var culture = ResourceStrings.GetCurrentResourceCulture();
			if (culture.LCID == 1041 || culture.Name.ToUpper().StartsWith("ZH"))
			{
				font = ResourceStrings.GetFont("UI_DEFAULT_JAPANESE_FONT", 10, FontStyle.Regular);
				if (!font.Name.Equals(ResourceStrings.GetString("UI_DEFAULT_JAPANESE_FONT")))
				{
					font = SystemFonts.DefaultFont;
				}
			}
			else
			{
				font = ResourceStrings.GetFont("UI_DEFAULT_FONT", 8, FontStyle.Regular);
				if (!font.Name.Equals(ResourceStrings.GetString("UI_DEFAULT_FONT")))
				{
					font = SystemFonts.DefaultFont;
				}
			}

			if (!Settings.Default.CustomFont.StartsWith("XXXX"))
			{
				font = new Font(Settings.Default.CustomFont, Settings.Default.CustomFontPoints, FontStyle.Regular);
			}

			this.Font = font;
			FontSetting.SetFontSetting(font);
		}

		protected void SetWindowText(string text)
		{
			this.Text = String.Format("{0}    {1}     {2}", ResourceStrings.GetString("resAppName"), text, CompanyURL);
		}

		internal void FireSettingsChangedEvent(Type changedSetting)
		{
			if (OnSettingsChanged != null)
				OnSettingsChanged(changedSetting);
		}

		protected virtual void SetUIElementsText()
		{

		}

		public virtual bool CustomInitialize(GasDetector instrument)
		{
			return true;
		}

		public virtual bool CustomInitialize(GasDetector instrument, MELVATIA.StellarSeries.IDeviceApi api)
		{
			return CustomInitialize(instrument);
		}

		protected bool IsSirius(Model model)
		{
			return model.Name == "SIRIUS";
		}

		#region Dispose-pattern methods

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Nevron Designer Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElronexUI));
			this.SuspendLayout();
			// 
			// ElronexUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(396, 252);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ElronexUI";
			this.Text = "ElronexUI";
			this.ResumeLayout(false);

		}

		#endregion

	}
}
