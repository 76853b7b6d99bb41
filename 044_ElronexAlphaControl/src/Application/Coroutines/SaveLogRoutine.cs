/*
 * Shows a save-file dialog in the public data-log folder and reports whether the user confirmed a
 * target. FileName is both input and output: the caller's value is offered as the suggested name
 * and, on confirmation, is replaced by the chosen path. The caller must set Filter before Execute.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Microsoft.Win32;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class SaveLogRoutine : RoutineBase
    {
        public SaveLogRoutine()
        {
            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        [Import]
        public IEventAggregator Messenger { get; set; }

        public bool Result { get; private set; }
        public string FileName { get; set; }
        public string Filter { get; set; }

        public override void Execute(ActionExecutionContext context)
        {
            var path = Computer.PublicElronexFolder("alphaControl", "DataLog", true);

            var saveFileDialog = new SaveFileDialog
            {
                FileName = FileName,
                Filter = Filter,
                InitialDirectory = path
            };

            // Completion is raised synchronously with default args whatever the user chose, so
            // Result carries the choice.
            Result = saveFileDialog.ShowDialog().Value;

            if (Result)
            {
                FileName = saveFileDialog.FileName;
            }

            RaiseCompletedEvent();
        }
    }
}
