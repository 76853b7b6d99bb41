/*
 * Lets the user choose a G1 firmware file in an open-file dialog rooted at the storage folder from
 * the G1 update settings. The constructor reads those settings once. Execute makes sure the folder
 * exists, shows the dialog and stores whether a file was chosen and its name. Completion is raised
 * synchronously with default args, so callers must test Result rather than WasCancelled.
 */
using System;
using System.IO;
using System.Windows;
using Caliburn.Micro;
using Microsoft.Win32;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Properties;
using Elronex.Library;
using Elronex.Library.Settings;
using NLog;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class OpenG1FirmwareRoutine : RoutineBase
    {
        private G1FirmwareUpdateSettings _settings;
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(OpenG1FirmwareRoutine));

        public OpenG1FirmwareRoutine(IServiceLocator serviceLocator)
        {
            // Settings are read once here, so a later change to the storage path is not seen by
            // this instance.
            _settings = serviceLocator.Resolve<ISettings>().Read(new G1FirmwareUpdateSettings());

            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        public bool Result { get; private set; }
        public string FileName { get; private set; }

        public override void Execute(ActionExecutionContext context)
        {
            var path = _settings.GetFullStoragePath();

            // Check if path exists if not create it then use it
            if ((!Directory.Exists(path)))
            {
                // A failure to create the folder is only logged, and the dialog still opens.
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception ex)
                {
                    Logger.Error("Error creating directory: {0}. {1}", path, ex.Message);
                }
            }

            OpenFileDialog openFileDialog = new OpenFileDialog
                                       {
                                           FileName = string.Empty,
                                           DefaultExt = ".g1fw",
                                           Filter = Resources.G1FirmwareFileName + "|*.g1fw",
                                           InitialDirectory = path,
                                           AddExtension = true,
                                           CheckFileExists = true,
                                           CheckPathExists = true
                                       };
            // ShowDialog returns a nullable bool and its Value is read directly.
            Result = openFileDialog.ShowDialog().Value;
            if (Result)
            {
                // On cancel FileName keeps its previous value, which is null on a new instance.
                FileName = openFileDialog.FileName;
            }
            RaiseCompletedEvent();
        }
    }
}
