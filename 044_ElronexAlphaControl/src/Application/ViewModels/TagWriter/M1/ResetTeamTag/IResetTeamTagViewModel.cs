/*
 * Declares the view model for resetting a team tag and implements it behind a confirmation dialog.
 * ResetTeamTagViewModel creates the dialog once from the coroutine factory. ResetTeamTag shows the
 * dialog and calls the parent only when the user does not cancel. When the tag writer reports no
 * CodeSl2 tag, CanResetTeamTag turns false and the extension method completes any open dialog.
 * This view model never writes tag data itself, so CanWrite is always false.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Properties;
using Elronex.Device.SLS.TagWriter.Messages;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ResetTeamTag
{
    public interface IResetTeamTagViewModel : IM1TagDetailsViewModel
    {
        bool CanResetTeamTag { get; set; }

        void ResetTeamTag();
    }

    public static class CoRoutineResultExtensions
    {
        public static void RaiseCancelEvent(this CoRoutineResult coRoutineResult)
        {
            // Only an inner routine of type MessengerConfirmationRoutine is completed, and other
            // routine types are left alone.
            if (coRoutineResult._coRoutine is MessengerConfirmationRoutine)
                (coRoutineResult._coRoutine as MessengerConfirmationRoutine).RaiseCompletedEvent(true);
        }
    }

    public class ResetTeamTagViewModel : ViewModelBase, IResetTeamTagViewModel
    {
        #region fields
        private readonly IResetTeamTagParentViewModel _parent;
        /// <summary>
        /// the MessengerConfirmationRoutine is stored in an ICoRoutineResult because we need to call RaiseCompletedEvent 
        /// to cancel the dialog in certain cases.
        /// </summary>
        private readonly ICoRoutineResult confirmation;
        private bool _canResetTeamTag;

        #endregion fields

        #region properties

        /// <summary>
        /// This view model only starts a reset through its parent, so it never offers the normal
        /// write.
        /// </summary>
        public bool CanWrite { get { return false; } }

        public bool CanResetTeamTag
        {
            get { return _canResetTeamTag; }
            set
            {
                _canResetTeamTag = value;

                NotifyOfPropertyChange(() => CanResetTeamTag);
                // Turning the reset off also ends a pending confirmation, so the user cannot
                // confirm a reset for a tag that has gone.
                if (!value)
                {
                    (confirmation as CoRoutineResult)?.RaiseCancelEvent();
                }
            }
        }

        public Elronex.Device.SLS.TagWriter.Messages.M1TagConfigurationWriteRequest TagForWriting { get; private set; }

        public string Header
        {
            get { return Properties.Resources.M1ResetTeamNameTag; }
        }

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        #endregion properties

        #region constructors

        public ResetTeamTagViewModel(ICoRoutineFactory   coRoutineFactory,
                                     IResetTeamTagParentViewModel parent)
        {
            _parent = parent;

            // One dialog routine is created for each view model and reused for every reset
            // request.
            confirmation = coRoutineFactory.ConfirmationDialog(Resources.M1ResetTeamNameTag,
                                                                  Resources.M1ResetTeamNameTagDescription);
        }

        #endregion constructors

        public void ResetTeamTag()
        {
            confirmation.Execute(args =>
                                 {
                                     if (!args.WasCancelled)
                                         _parent.ResetTeamTag();
                                 });
        }

        public void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            // A missing tag, or a tag of any type other than CodeSl2, disables the reset.
            CanResetTeamTag = null != transponderInfo &&
                              TransponderType.CodeSl2 == transponderInfo.TransponderType;
        }
    }
}
