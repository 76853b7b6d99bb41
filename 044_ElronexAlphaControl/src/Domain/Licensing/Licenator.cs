/*
 * Keeps one license record per computer in a shared database, keyed by a hash of the registry
 * serial, and shuts the application down when that record vanishes or its key stops matching.
 * Start launches a background action. Its first pass replaces this computer's record, and its
 * later passes, about once a minute, recheck the key and refresh the timestamp. Stop removes the
 * record, and DeleteTimedoutRecords purges records that were left unrefreshed.
 */
using System;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Application;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Licensing;
using Elronex.Library.Threading;
using NLog;

namespace Elronex.AlphaControl.Domain.Licensing
{
	public class Licenator : ILicenator
	{
		private static readonly Logger Logger = NLogManager.GetLogger(typeof(Licenator));

		/// <summary>
		/// With one refresh per minute, a running instance has to miss three refreshes in a row
		/// before the three-minute timeout lets DeleteTimedoutRecords remove its record.
		/// </summary>
		private const int UpdateIntervalInMSec = 60000; // every 60 sec
		private const int TimeoutIntervalInMSec = 180000; // 3 min no update = time out => connection was abandoned

		private IBackgroundProcess _backgroundAction;
		private DateTime _lastUpdated;
		private bool _isFirstTime;

		private bool IsFirstTime
		{
			get
			{
				lock (_syncObj)
					{
					return _isFirstTime;
					}
			}
			set
			{
				lock (_syncObj)
					{
					_isFirstTime = value;
					}
			}
		}

		private readonly object _syncObj = new object();

		public Licenator()
		{
			SystemId = Computer.UniqueIdOfComputer();
		}

		public System.Guid SystemId { get; private set; }

		public void Dispose()
		{
			Stop();
			Logger.Debug("Disposing...");
		}

		public void Start()
		{
			// Calling Start again while the action exists does nothing. Without a valid license
			// the action is never created, so no record is written.
			if (_backgroundAction != null)
				return;

			if (!ServiceLocator.Instance.Resolve<IAlphaControlLicense>().IsValid)
				{
				return;
				}

			Logger.Debug("Starting...");

			IsFirstTime = true;

			_backgroundAction = new BackgroundAction(() =>
			{
				try
					{
					// Each invocation does work only on the first pass or once a minute has passed
					// since the last attempt; otherwise it only pauses below.
					if (IsFirstTime
						 || (DateTime.Now - _lastUpdated).TotalMilliseconds >= UpdateIntervalInMSec)
						{
						try
							{
							RegistryInfo newRegistry;
							int newKey;

							// Removing any record left for this SystemId makes the first pass
							// insert a fresh record instead of inheriting an old one.
							if (IsFirstTime)
								{
								using (var repository = CreateRepository())
									{
									repository.Delete(SystemId);
									}
								}

							newRegistry = ServiceLocator.Instance.Resolve<ILicensingService>().GetRegistryInfo();
							// This return, like the other returns inside the inner try, still runs
							// the finally below, so the pass counts as attempted and the
							// first-pass flag is cleared.
							if (newRegistry == null || string.IsNullOrEmpty(newRegistry.Serial))
								{
								return;
								}

							// The database stores this 32-bit hash of the serial as the key, and
							// GetLicenseInfo(string) compares against the same hash.
							newKey = newRegistry.Serial.GetHashCode32();

							using (var repository = CreateRepository())
								{
								LicenseInfo record;

								try
									{
									// A failing lookup skips this pass without error; the next
									// attempt comes one interval later.
									record = repository.FirstOrDefault(x => x.SystemID == SystemId);
									}
								catch (Exception)
									{
									// Implemented for GENCAP-428: [System] Special offer: fallback to local server when server goes offline
									return;
									}

								var recordExists = record != null;

								// After the first pass, a missing record is treated as a lost
								// license and ends the application; DeleteTimedoutRecords is one
								// way such a record can disappear.
								if (!IsFirstTime && !recordExists)
									{
									//error => not exist
									Execute.OnUIThread(ShutdownBecauseOfMissingLicense);
									return;
									}

								if (IsFirstTime && !recordExists)
									{
									record = new LicenseInfo
									{
										SystemID = SystemId,
										LicenseKey = newKey,
										Name = ServiceLocator.Instance.Resolve<IAlphaPersonalNetworkService>().LocalMachineName
									};
									}

								// Compares the stored key with the current serial's hash. A
								// changed serial, or a record written with another key, ends the
								// application.
								if (record.LicenseKey != newKey)
									{
									//error => wrong key
									Execute.OnUIThread(ShutdownBecauseOfInvalidLicense);
									return;
									}

								// Implemented for GENCAP-428: [System] Special offer: fallback to local server when server goes offline
								// We need the server time, otherwise a different machine get deleted because a is time synch off
								record.TimeStamp = repository.GetDateTimeFromDatabaseServer();

								if (recordExists)
									{
									Logger.Info("Updating license info [SystemId:{0} | key:{1}]", record.SystemID, record.LicenseKey);
									repository.Update(record);
									}
								else
									{
									Logger.Info("Inserting license info [SystemId:{0} | key:{1}]", record.SystemID, record.LicenseKey);
									repository.Insert(record);
									}

								repository.SaveChanges();
								}
							}
						finally
							{
							// This runs even when the pass returned early or threw, so the next
							// attempt waits a full interval instead of happening at once.
							_lastUpdated = DateTime.Now;
							IsFirstTime = false;
							}
						}
					}
				finally
					{
					// The 500 ms pause keeps the delegate from spinning while it waits for the
					// next interval. The pause is skipped once the action is terminated.
					if (_backgroundAction?.IsTerminated == false)
						{
						// To avoid very fast aborting
						// This also allows garbage collection
						Thread.Sleep(500);
						}
					}
			},
			true,
			true);
			_backgroundAction.Start("licence_check");
		}

		public void ForceUpdate()
		{
			// If the action is already running, raising the flag makes its next invocation take
			// the first-pass path: delete the record, then reinsert it with the current key.
			if (_backgroundAction == null)
				{
				Start();
				}
			else
				{
				IsFirstTime = true;
				}
		}

		private void ShutdownBecauseOfMissingLicense()
		{
			Logger.Fatal("License info not found - terminating process");

			AppBootstrapper.ShowTaskDialog(Resources.MessageLicenseInvalidHeader, Resources.MessageLicenseInvalidContent, null);

			Execute.OnUIThreadAsync(() => System.Windows.Application.Current.Shutdown());
		}

		private void ShutdownBecauseOfInvalidLicense()
		{
			Logger.Fatal("Invalid licence info found - terminating process");

			AppBootstrapper.ShowTaskDialog(Resources.MessageLicenseInvalidHeader, Resources.MessageLicenseInvalidContent, null);

			Execute.OnUIThreadAsync(() => System.Windows.Application.Current.Shutdown());
		}

		public void Stop()
		{
			if (_backgroundAction != null)
				{
				Logger.Debug("Stopping...");
				_backgroundAction.Dispose();
				_backgroundAction = null;
				}

			// The delete runs even if no action was ever started. A failure is only logged, so
			// Dispose does not throw.
			try
				{
				Delete();
				}
			catch (Exception ex)
				{
				Logger.FatalException("Removing license entry from database failed: " + ex.Message, ex);
				}
		}

		public void DeleteTimedoutRecords()
		{
			try
				{
				using (var repository = CreateRepository())
					{
					repository.DeleteIfOlderThan(TimeSpan.FromMilliseconds(TimeoutIntervalInMSec));
					}
				}
			catch (Exception ex)
				{
				Logger.FatalException("Deleting timed out records failed: " + ex.Message, ex);
				}
		}

		public LicenseInfo GetLicenseInfo()
		{
			RegistryInfo registryInfo = null;
			try
				{
				registryInfo = ServiceLocator.Instance.Resolve<ILicensingService>().GetRegistryInfo();
				}
			catch
				{
				}

			return GetLicenseInfo(registryInfo?.Serial);
		}

		public LicenseInfo GetLicenseInfo(int key)
		{
			using (var repository = CreateRepository())
				{
				return repository.FirstOrDefault(record => record.LicenseKey == key);
				}
		}

		public LicenseInfo GetLicenseInfo(string serial)
		{
			return GetLicenseInfo(string.IsNullOrEmpty(serial) ? 0 : serial.GetHashCode32());
		}

		private IRepositoryLicenseInfo CreateRepository()
		{
			return new RepositoryLicenseInfo();
		}

		private void Delete()
		{
			using (var repository = CreateRepository())
				{
				var count = repository.Delete(SystemId);
				if (count == 0)
					{
					Logger.Info("Unable to delete license info for {0}", SystemId);
					}
				else
					{
					Logger.Info("License info deleted for {0}", SystemId);
					}
				}
		}
	}
}
