/*
 * Backs an app update dialog. Progress and cancel availability are set from outside, and each
 * change raises a property notification for the view. Cancel forwards to the ICancellable given at
 * construction.
 */
using System;
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Application.Coroutines;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    public class UpdateAppViewModel : ViewModelBase, IModelDialogViewModel
    {
        private double _progress;
        public double Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                NotifyOfPropertyChange(() => Progress);
            }
        }

        private bool _canCancel;
        /// <summary>
        /// Never set in this class; under Caliburn.Micro's naming convention a Can-prefixed
        /// property guards the matching Cancel action.
        /// </summary>
        public bool CanCancel
        {
            get { return _canCancel; }
            set
            {
                _canCancel = value;
                NotifyOfPropertyChange(() => CanCancel);
            }
        }

        private readonly ICancellable _cancellable;
        public UpdateAppViewModel(ICancellable cancellable)
        {
            _cancellable = cancellable;
        }

        /// <summary>
        /// Stored as given with no range check, so the caller decides the scale.
        /// </summary>
        public void ProgressMade(double progress)
        {
            Progress = progress;
        }

        /// <summary>
        /// Only requests cancellation; the dialog itself changes no state here.
        /// </summary>
        public void Cancel()
        {
            _cancellable.Cancel();
        }
    }
}
