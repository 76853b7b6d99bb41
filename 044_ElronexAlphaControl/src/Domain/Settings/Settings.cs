/*
 * Combines two alphaControl.xml files behind ISettings: one beside the running assembly and one in
 * the shared alphaControl folder. Reads take values from the program file and then merge in the
 * shared file. Writes go to the shared file whenever its folder exists. Watchers on both files
 * invalidate cached values on any change and publish a SettingsChangedMessage with fresh
 * CommonSettings and TelemetrySettings on the UI thread.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;
using System.IO;
using System.Reflection;
using NLog;

namespace Elronex.AlphaControl.Domain.Settings
{
    public class Settings : ISettings, IDisposable
    {
        public static readonly string XmlNodePath = "alphaControl";
        public static readonly string XmlFileName = "alphaControl.xml";
        private readonly Logger Logger;
        private IEventAggregator _messenger;

        private FileSystemWatcher _fileWatcherProgramPath;
        private FileSystemWatcher _fileWatcherUserPath;
        private ISettings _appSettings;
        private ISettings _userSettings;
        private readonly string _commonPath;

        /// <summary>
        /// The last instance made by CreateSettings; null until it is first called.
        /// </summary>
        private static ISettings _instance;

        private Settings(IEventAggregator messenger)
        {
            Logger = NLogManager.GetLogger(GetType());
            _messenger = messenger;

            // The shared folder is created up front. A failure is only logged, and Write then
            // falls back to the program file.
            _commonPath = Computer.PublicElronexFolder("alphaControl");
            TryCreateCommonPath();

            // This is a static setting of the settings library, so it applies to every library
            // Settings object in the process, not just these two.
            Library.Settings.Settings.RefreshIntervalInSec = 60;
            _appSettings = new Library.Settings.Settings(GetAppPathSettings(), XmlNodePath);
            _userSettings = new Library.Settings.Settings(GetCommonPathSettings(), XmlNodePath);

            InitializeFileWatcher(GetAppPathSettings(), out _fileWatcherProgramPath);
            InitializeFileWatcher(GetCommonPathSettings(), out _fileWatcherUserPath);
        }

        /// <summary>
        /// The finalizer disposes the watchers if Dispose was never called.
        /// </summary>
        ~Settings()
        {
            Dispose();
        }

        /// <summary>
        /// Each call makes a new object with its own watchers and replaces the stored instance; the
        /// earlier one is not disposed here.
        /// </summary>
        public static ISettings CreateSettings(IEventAggregator messenger)
        {
            var result = new Settings(messenger);
            _instance = result;
            return result;
        }

        public static ISettings Instance => _instance;
        
        public void Dispose()
        {
            TypeExtensions.SafeDispose(ref _fileWatcherProgramPath);
            TypeExtensions.SafeDispose(ref _fileWatcherUserPath);
            _appSettings = null;
            _userSettings = null;
            _messenger = null;
        }

        public string FileName => GetAppPathSettings();

        public string GetAppPathSettings()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), XmlFileName);
        }

        public string GetCommonPathSettings()
        {
            return Path.Combine(_commonPath, XmlFileName);
        }

        private void TryCreateCommonPath()
        {
            try
            {
                if (!Directory.Exists(_commonPath))
                {
                    Directory.CreateDirectory(_commonPath);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorException($"Unable to create common settings path '{_commonPath}'", ex);
            }
        }

        /// <summary>
        /// Watches one file through its directory plus a file-name filter. Any failure, such as a
        /// missing directory, is logged and leaves that file unwatched without stopping
        /// construction.
        /// </summary>
        private void InitializeFileWatcher(string fileName, out FileSystemWatcher watcher)
        {
            watcher = null;
            try
            {
                watcher = new FileSystemWatcher
                {
                    Path = Path.GetDirectoryName(fileName),
                    Filter = Path.GetFileName(fileName)
                };

                // Created, renamed, changed and deleted events all lead to the same refresh. One
                // save can raise several events and therefore several messages.
                watcher.Created += (sender, args) => PostChangeMessage();
                watcher.Renamed += (sender, args) => PostChangeMessage();
                watcher.Changed += (sender, args) => PostChangeMessage();
                watcher.Deleted += (sender, args) => PostChangeMessage();

                watcher.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                Logger.ErrorException($"Unable to create file system watcher for file '{fileName}'", ex);
                TypeExtensions.SafeDispose(ref watcher);
            }
        }

        private void PostChangeMessage()
        {
            try
            {
                // Runs on the watcher's thread. The caches are invalidated first so the UI-thread
                // callback reads fresh values to publish.
                Invalidate();
                Execute.OnUIThread(() =>
                {
                    _messenger.Publish(new SettingsChangedMessage()
                    {
                        Common = Read(new CommonSettings()),
                        Telemetry = Read(new TelemetrySettings()),
                    });
                });
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Unable to publish message SettingsChangedMessage", ex);
            }
        }

        public T Read<T>(T settings)
        {
            // Values from the program folder are read first and then passed to the shared
            // settings' Merge, so both files feed the result.
            settings = _appSettings.Read(settings);
            return _userSettings.Merge(settings);
        }

        public T Merge<T>(T settings)
        {
            throw new NotSupportedException();
        }

        public void Write(object settings)
        {
            // The folder is checked on every write, so a folder created after startup starts
            // receiving writes.
            if (Directory.Exists(_commonPath))
            {
                _userSettings.Write(settings);
            }
            else
            {
                _appSettings.Write(settings);
            }
        }

        public void Invalidate()
        {
            _appSettings?.Invalidate();
            _userSettings?.Invalidate();
        }
    }
}
