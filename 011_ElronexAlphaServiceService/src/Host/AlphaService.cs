namespace Elronex.AlphaService
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Threading;
	using Elronex.AlphaService.Contracts;
	using Elronex.AlphaService.Contracts.Attributes;
	using Elronex.AlphaService.Contracts.Interfaces;
	using Elronex.AlphaService.Messages;
	using Elronex.AlphaService.Messages.Internal;
	using Elronex.Library;
	using Elronex.Library.Extensions;
	using Elronex.Library.Licensing;
	using Elronex.Library.Settings;
	using Elronex.Library.Threading;
	using Elronex.ServiceBus;
	using NLog;

	/// <summary>
	/// The add-in host of the service. Add-ins get nothing through parameters: the host registers
	/// the core services in the ServiceLocator, finds the [AddinExport] classes in the assemblies of
	/// its own folder, initializes all add-ins, then starts them in [AddinSort] order. A
	/// licence-gated add-in (ICheckingAddin) starts only when its check allows it, and only one of
	/// them runs at a time. Discoveries are created after the add-ins and refreshed in a loop.
	/// The constructor does no work; Dispose is safe after a failed or partial Start.
	/// </summary>
	public class AlphaService : IDisposable
	{
		private static readonly Logger Logger = NLogManager.GetLogger(typeof(AlphaService));

		public const string SettingsFileName = "alphaService.xml";
		public const string SettingsRootNode = "alphaService";
		private const string AddinSearchPattern = "Elronex*.dll";
		private const int DiscoveryRefreshIntervalInMSec = 1000;

		private readonly object _lockObject = new object();
		private readonly List<IAddin> _addins = new List<IAddin>();
		private readonly List<IDiscovery> _discoveries = new List<IDiscovery>();
		private IBackgroundProcess _discoveryLoop;
		private IServiceBus _serviceBus;
		private FileSystemWatcher _settingsWatcher;
		private License _license;

		public void Start()
		{
			var folder = AppDomain.CurrentDomain.BaseDirectory;
			Logger.Info("Starting in {0}", folder);

			RegisterServices(folder);

			var exports = FindExports(folder).ToList();

			// Database (sort 0) first: its Initialize registers what later add-ins resolve.
			foreach (var type in exports.Where(type => typeof(IAddin).IsAssignableFrom(type)).OrderBy(GetSortIndex))
			{
				var addin = Create<IAddin>(type);
				if (addin != null)
					_addins.Add(addin);
			}

			// Every add-in is initialized before the first one starts.
			foreach (var addin in _addins.ToList())
			{
				if (!Try(addin, "initialize", addin.Initialize))
				{
					_addins.Remove(addin);
					Try(addin, "dispose", addin.Dispose);
				}
			}

			foreach (var addin in _addins.Where(addin => !(addin is ICheckingAddin)))
			{
				Try(addin, "start", addin.Start);
			}

			StartCheckingAddin(ToTagWriterActivate(new LicensingService().SelectedTagWriter(_license)));

			_serviceBus = ServiceLocator.Instance.Resolve<IServiceBusFactory>().Create(ServiceBusEndPointNames.Base);
			_serviceBus.Subscribe<MessageSwitchTagWriterAddin>(HandleMessageSwitchTagWriterAddin);

			// Discovery events are sent once per device, so the managers must exist before them.
			foreach (var type in exports.Where(type => typeof(IDiscovery).IsAssignableFrom(type)))
			{
				var discovery = Create<IDiscovery>(type);
				if (discovery != null)
					_discoveries.Add(discovery);
			}

			_discoveryLoop = ServiceLocator.Instance.Resolve<IBackgroundFactory>().CreateBackgroundAction(RefreshDiscoveries, true);
			_discoveryLoop.Start("discovery refresh");

			WatchSettings(ServiceLocator.Instance.Resolve<ISettings>().FileName);

			Logger.Info("Started: {0} add-in(s) [{1}], {2} discovery(ies)", _addins.Count,
				string.Join(", ", _addins.Select(addin => addin.GetType().FullName + (IsStopped(addin) ? " (not started)" : string.Empty))),
				_discoveries.Count);
		}

		public void Dispose()
		{
			Logger.Info("Stopping");

			TypeExtensions.SafeDispose(ref _settingsWatcher);
			TypeExtensions.SafeDispose(ref _discoveryLoop);

			lock (_lockObject)
			{
				_discoveries.ForEach(discovery => Try(discovery, "dispose", discovery.Dispose));
				_discoveries.Clear();

				foreach (var addin in _addins.OfType<ICheckingAddin>().Where(addin => addin.IsStarted))
				{
					Try(addin, "stop", addin.Stop);
				}

				// Reverse order: the database add-in goes last, the device add-ins still use it
				// while they close.
				for (var i = _addins.Count - 1; i >= 0; i--)
				{
					Try(_addins[i], "dispose", _addins[i].Dispose);
				}
				_addins.Clear();
			}

			TypeExtensions.SafeDispose(ref _serviceBus);

			Logger.Info("Stopped");
		}

		/// <summary>
		/// Everything the add-ins resolve and nobody else registers. A registration left from an
		/// earlier host in this process is replaced.
		/// </summary>
		private void RegisterServices(string folder)
		{
			var settings = new Settings(Path.Combine(folder, SettingsFileName), SettingsRootNode);
			Register<ISettings>(settings);
			Register<IBackgroundFactory>(new BackgroundFactory());
			Register<IServiceBusFactory>(new Elronex.AlphaControl.TechnicalServices.ServiceBusFactory());
			Register<ICommonSettings>(settings.Read(new CommonSettings()));

			_license = ReadLicense();
			Register(_license);
			Register<Elronex.Ftdi.IFtdi>(new Elronex.Ftdi.FTDI());
		}

		private static void Register<T>(T service)
		{
			ServiceLocator.Instance.Remove<T>();
			ServiceLocator.Instance.Add(service);
		}

		/// <summary>
		/// The licence registered on this machine, read once at start: the client writes it and then
		/// restarts the service. Without a valid key it stays an empty (invalid) licence.
		/// </summary>
		private License ReadLicense()
		{
			var license = new License();
			try
			{
				var licensingService = new LicensingService();
				var registryInfo = licensingService.GetRegistryInfo();
				if (registryInfo == null || string.IsNullOrWhiteSpace(registryInfo.Name) || string.IsNullOrWhiteSpace(registryInfo.Serial))
				{
					Logger.Info("No licence registered");
					return license;
				}

				var licenseFromRegistry = new License
				{
					Name = registryInfo.Name,
					MaxVersion = typeof(AlphaService).Assembly.GetName().Version.Major
				};

				if (licensingService.IsLicenseValid(licenseFromRegistry, registryInfo.Serial))
				{
					Logger.Info("Valid licence found for {0} ({1}, {2}, {3})", licenseFromRegistry.Name, licenseFromRegistry.LicenseType, licenseFromRegistry.Regioncode, licenseFromRegistry.SupportedDevices);
					license = licenseFromRegistry;
				}
				else
				{
					Logger.Warn("Licence key registered for {0} is not valid", registryInfo.Name);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Reading licence failed: {0}", ex.Message);
			}

			return license;
		}

		private static IEnumerable<Type> FindExports(string folder)
		{
			foreach (var file in Directory.GetFiles(folder, AddinSearchPattern))
			{
				Type[] types;
				try
				{
					types = Assembly.LoadFrom(file).GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					Logger.Warn("{0}: some types could not be loaded ({1})", Path.GetFileName(file), ex.LoaderExceptions.FirstOrDefault()?.Message);
					types = ex.Types.Where(type => type != null).ToArray();
				}
				catch (Exception ex)
				{
					Logger.Warn("{0}: not loaded ({1})", Path.GetFileName(file), ex.Message);
					continue;
				}

				foreach (var type in types.Where(type => type.IsClass && !type.IsAbstract))
				{
					if (type.IsDefined(typeof(AddinExportAttribute), false))
						yield return type;
				}
			}
		}

		private static int GetSortIndex(Type type)
		{
			var attribute = (AddinSortAttribute)type.GetCustomAttributes(typeof(AddinSortAttribute), false).FirstOrDefault();
			return attribute?.Index ?? int.MaxValue;
		}

		private static T Create<T>(Type type) where T : class
		{
			try
			{
				Logger.Debug("Creating {0}", type.FullName);
				return ServiceLocator.Instance.Resolve<T>(type);
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Creating {0} failed: {1}", type.FullName, ex.GetBaseException().Message);
				return null;
			}
		}

		private static bool Try(object part, string action, Action call)
		{
			try
			{
				call();
				return true;
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "{0}: {1} failed: {2}", part.GetType().FullName, action, ex.GetBaseException().Message);
				return false;
			}
		}

		private static bool IsStopped(IAddin addin)
		{
			return addin is ICheckingAddin checkingAddin && !checkingAddin.IsStarted;
		}

		private static TagWriterActivate ToTagWriterActivate(DeviceTypes selectedTagWriter)
		{
			switch (selectedTagWriter)
			{
				case DeviceTypes.G1TagWriter:
					return TagWriterActivate.G1;
				case DeviceTypes.SlsAndM1TagWriter:
					return TagWriterActivate.M1_SLS;
				default:
					return TagWriterActivate.UNDEFINED;
			}
		}

		/// <summary>
		/// Starts the licence-gated add-in asked for (UNDEFINED: the first one allowed), after the
		/// others are stopped; returns the attribute of the one running, or UNDEFINED.
		/// </summary>
		private TagWriterActivate StartCheckingAddin(TagWriterActivate wanted)
		{
			lock (_lockObject)
			{
				var checkingAddins = _addins.OfType<ICheckingAddin>().ToList();

				foreach (var addin in checkingAddins.Where(addin => addin.IsStarted && wanted != TagWriterActivate.UNDEFINED && addin.CheckAttribute != wanted))
				{
					Try(addin, "stop", addin.Stop);
				}

				foreach (var addin in checkingAddins.Where(addin => wanted == TagWriterActivate.UNDEFINED || addin.CheckAttribute == wanted))
				{
					if (checkingAddins.Any(started => started.IsStarted))
						break;

					if (addin.CheckForStart())
						Try(addin, "start", addin.Start);
					else
						Logger.Info("{0} not started: not licensed", addin.GetType().FullName);
				}

				return ActiveTagWriter();
			}
		}

		private TagWriterActivate ActiveTagWriter()
		{
			return _addins.OfType<ICheckingAddin>().FirstOrDefault(addin => addin.IsStarted)?.CheckAttribute ?? TagWriterActivate.UNDEFINED;
		}

		/// <summary>
		/// The client of a machine switches that machine's tag writer add-in; the request goes to
		/// every peer, so other machines' requests are ignored.
		/// </summary>
		private void HandleMessageSwitchTagWriterAddin(IMessageArgs args, MessageSwitchTagWriterAddin message)
		{
			if (message.guid == null || message.guid.Length != 16 || new Guid(message.guid) != Computer.UniqueIdOfComputer())
				return;

			TagWriterActivate result;
			switch (message.Action)
			{
				case TagWriterActivate.QUERY:
					lock (_lockObject)
						result = ActiveTagWriter();
					break;

				case TagWriterActivate.G1:
				case TagWriterActivate.M1_SLS:
					result = StartCheckingAddin(message.Action);
					break;

				default:
					lock (_lockObject)
					{
						foreach (var addin in _addins.OfType<ICheckingAddin>().Where(addin => addin.IsStarted))
						{
							Try(addin, "stop", addin.Stop);
						}
						result = ActiveTagWriter();
					}
					break;
			}

			Logger.Info("Tag writer add-in switch ({0}) -> {1}", message.Action, result);
			_serviceBus.Reply(new MessageSwitchTagWriterAddinResponse { guid = message.guid, Result = result });
		}

		private void RefreshDiscoveries()
		{
			try
			{
				lock (_lockObject)
				{
					foreach (var discovery in _discoveries)
					{
						Try(discovery, "refresh", discovery.Refresh);
					}
				}
			}
			finally
			{
				Thread.Sleep(DiscoveryRefreshIntervalInMSec);
			}
		}

		private void WatchSettings(string fileName)
		{
			try
			{
				_settingsWatcher = new FileSystemWatcher(Path.GetDirectoryName(fileName), Path.GetFileName(fileName))
				{
					NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.Size
				};
				_settingsWatcher.Changed += OnSettingsFileChanged;
				_settingsWatcher.Created += OnSettingsFileChanged;
				_settingsWatcher.Renamed += OnSettingsFileChanged;
				_settingsWatcher.EnableRaisingEvents = true;
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Watching {0} failed: {1}", fileName, ex.Message);
			}
		}

		private void OnSettingsFileChanged(object sender, FileSystemEventArgs e)
		{
			Logger.Info("Settings file changed: {0}", e.FullPath);
			ServiceLocator.Instance.Resolve<ISettings>().Invalidate();
			_serviceBus?.Send(new MessageSettingsChanged());
		}
	}
}
