/*
 * Runs the library's alpha service as a Windows service, or, with the first argument "debug",
 * in-process until a message box is closed. OnStart creates the shutdown event and starts a worker
 * thread on ServiceMain, which builds and starts the inner service through Execute and then blocks
 * on that event. OnStop sets the event so the worker can dispose the inner service and log the
 * end. Errors are written to the event log as Information entries.
 */
namespace Elronex.AlphaService.Service
{
	using System;
	using System.Windows.Forms;

	using System.Threading;

	using System.Diagnostics;

	using System.ComponentModel;
	using System.ServiceProcess;
	using Elronex.AlphaService;
	using Elronex.Library;

	public class AlphaService : ServiceBase
	{
		public AlphaService()
		{
			this.InitializeComponent();

		}

		/// <summary>
		/// Set only by the debug path in Main; when true, Execute does not write its failures to
		/// the event log.
		/// </summary>
		private static bool IsDebug = false;
		private Thread Thread;

		private ManualResetEvent ShutdownEvent;
		private Elronex.AlphaService.AlphaService alphaService;

		public static void Main(string[] args)
		{
			if ((args.GetLength(0) > 0) && (args[0] == "debug"))
			{
				IsDebug = true;

				AlphaService service = new AlphaService();
				service.OnStart(null);
				// Blocks the main thread while the worker thread keeps the service running.
				MessageBox.Show("Press ok to end a2Service");
				service.OnStop();

			}
			else
			{
				Run(new AlphaService());
			}
		}

		protected override void OnStart(string[] args)
		{
			try
			{
				ThreadStart threadStart = new ThreadStart(ServiceMain);
				// Must exist before the thread starts, because ServiceMain waits on it.
				this.ShutdownEvent = new ManualResetEvent(false);

				this.Thread = new Thread(threadStart);
				this.Thread.Start();

			}
			catch (Exception ex)
			{
				EventLog.WriteEntry(this.ServiceName, this.ServiceName + " Error at OnStart()! Reason: " + (ex?.ToString()), EventLogEntryType.Information);
			}

		}

		protected override void OnStop()
		{
			ShutdownEvent.Set();
			// Waits at most ten seconds (10000 ms); if the worker has not finished by then, OnStop
			// returns anyway.
			Thread.Join(10000);
		}

		protected void ServiceMain()
		{
			try
			{
				EventLog.WriteEntry(this.ServiceName, this.ServiceName + " started.", EventLogEntryType.Information);

				Execute();

				// Blocks until OnStop sets the event.
				this.ShutdownEvent.WaitOne();

				this.alphaService.Dispose();

				EventLog.WriteEntry(this.ServiceName, this.ServiceName + " ended.", EventLogEntryType.Information);
			}
			catch (Exception ex)
			{
				EventLog.WriteEntry(this.ServiceName, this.ServiceName + " Error at ServiceMain()! Reason: " + (ex?.ToString()), EventLogEntryType.Information);
			}


		}

		private void Execute()
        {
			try
			{
				NLogManager.Prefix = "AlphaService";

				this.alphaService = new Elronex.AlphaService.AlphaService();
			
				this.alphaService.Start();
			}
			catch (Exception ex)
			{
				if (!AlphaService.IsDebug)
				{
					EventLog.WriteEntry(this.ServiceName, this.ServiceName + " Error at Execute()! Reason: " + (ex?.ToString()), EventLogEntryType.Information);
				}
			}
        }

		#region Component Designer generated code

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			// 
			// A2Service
			// 
			this.ServiceName = "alphaSERVICE";
		}

		#endregion
	}
}
