using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// Gives the cylinder size a G1 data log is read with: the default cylinder of the G1 settings
    /// when one is stored, else the one chosen in the dialog. Result stays null when the dialog is
    /// cancelled.
    /// </summary>
    public class G1DatalogSelectCylinderSizeDialogRoutine : RoutineBase
    {
        public G1DatalogSelectCylinderSizeDialogRoutine()
        {
            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        [Import]
        public IEventAggregator Messenger { get; set; }
        public BottleSize Result { get; private set; }

        public override void Execute(ActionExecutionContext context)
        {
            var settings = ServiceLocator.Instance.Resolve<ISettings>().Read(new G1Settings());
            var dialogViewModel = new G1DatalogSelectCylinderSizeDialogViewModel(ServiceLocator.Instance);

            // A stored default is used without asking, as long as it is still one of the sizes offered.
            Result = dialogViewModel.BottleSizes.FirstOrDefault(b => b.ID.Equals(settings.DefaultDataLogCylinderSizeAsGuid));
            if (Result != null)
            {
                base.RaiseCompletedEvent(new ResultCompletionEventArgs());
                return;
            }

            dialogViewModel.OkAction = (bottleSize, doNotShowAgain) =>
            {
                if (doNotShowAgain)
                {
                    settings.DefaultDataLogCylinderSizeAsGuid = bottleSize.ID;
                    ServiceLocator.Instance.Resolve<ISettings>().Write(settings);
                }
                Result = bottleSize;
                RaiseCompletedEvent(new ResultCompletionEventArgs());
            };
            dialogViewModel.CancelAction = () => RaiseCompletedEvent(new ResultCompletionEventArgs { WasCancelled = true });

            Messenger.Publish(new ShellModalDialogShowMessage(dialogViewModel));
        }

        protected override void RaiseCompletedEvent(ResultCompletionEventArgs args)
        {
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent(args);
        }
    }
}
