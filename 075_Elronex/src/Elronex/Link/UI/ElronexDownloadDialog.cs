/*
 * Runs a download on a worker thread while a timer-driven task dialog shows its progress, message
 * text and status icon. The constructor builds the dialog and hooks OnCallBack to its Notify
 * event. After Show, timer ticks start one OffLoad harvest thread and later close the dialog once
 * the run has finished without error. OffLoad raises notification, percent, error and finished
 * events on the worker thread, and the handlers use Invoke to reach the UI thread before touching
 * the dialog. The finished handler stores the result in Instrument, and the Cancel button sets
 * Cancelled and asks OffLoad to stop.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MELVATIA.StellarSeries;
using Elronex.Internationalization;
using Elronex.Link.Presentation;
using Elronex.Link.Util;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
#endregion

namespace Elronex.Link.UI
{
    /// <summary>
    /// Derives from Control so its handlers can use InvokeRequired and Invoke to reach the thread
    /// that owns the dialog.
    /// </summary>
    internal class ElronexDownloadDialog : Control
    {
        #region Fields

        private NTaskDialog dlg;
        private NTaskDialogCallBack taskCallBack = null;
        private DoTaskDialogUpdate tdUpdate;
        private DoTaskDialogUpdateIcon iconUpdate;
        private OffLoad fd;
        private bool downloadRunning = false;
        /// <summary>
        /// Static, so every instance shares this flag, and constructing another dialog resets it
        /// for any dialog still open.
        /// </summary>
        private static bool dlFinished;
        private Thread downloadThread;
        /// <summary>
        /// Last progress value written to the bar, kept within 0 to 100 by FdOnPercentComplete.
        /// </summary>
        private int downloadProgress;
        private int ticks = 0;
        private readonly DownloadOptions opts;

        #endregion

        #region Construction and Initialization

        public ElronexDownloadDialog( NForm parentForm, DownloadOptions options )
        {
            // CustomInitialize runs before opts is assigned; that is fine because opts is first
            // read when a timer tick starts the download thread.
            this.CustomInitialize( parentForm );
            this.opts = options;
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );

            // Detaching the handlers stops a still-running OffLoad from calling back into this
            // disposed control.
            if( this.fd != null )
            {
                this.fd.OnError -= this.FdOnError;
                this.fd.OnNotification -= this.FdOnNotification;
                this.fd.OnPercentComplete -= this.FdOnPercentComplete;
                this.fd.OnError -= this.FdOnError;
                this.fd.OnFinished -= this.FdOnFinished;
            }//if( this.fd != null )

            if( this.dlg != null )
            {
                this.dlg.Dispose();
            }

            if( this.taskCallBack != null )
            {
                this.taskCallBack -= this.OnCallBack;
                this.taskCallBack = null;
            }
        }

        private void CustomInitialize( Control parentForm )
        {
            if( this.taskCallBack == null )
            {
                // Adding to a null delegate leaves taskCallBack holding just OnCallBack, which
                // CreateDownloadDialog attaches to Notify.
                this.taskCallBack += this.OnCallBack;
            }//if( this.taskCallBack == null )

            this.tdUpdate = this.TaskDialogUpdater;
            this.iconUpdate = this.TaskDialogIconUpdater;
            // The static flag is reset here so a new dialog starts a fresh download instead of
            // closing at once.
            dlFinished = false;
            this.DownloadError = false;
            this.downloadProgress = 0;
            this.downloadRunning = false;
            this.dlg = CreateDownloadDialog( parentForm, this.taskCallBack );
        }

        public static NTaskDialog CreateDownloadDialog( Control parentControl, NTaskDialogCallBack taskDialogCallBack )
        {
            var dlg = new NTaskDialog();

            // Cosmetics
            Font font = parentControl.Font;
            dlg.Content.Style.FontInfo = new NThemeFontInfo( font.Name, font.SizeInPoints, (FontStyleEx) font.Style );
            dlg.ProgressType = TaskDialogProgressType.Standard;
            dlg.Title = ResourceStrings.GetString( "resAppName" );
            dlg.Footer.Text = ResourceStrings.GetString( "resDownloadDialog" );
            dlg.Content.Text = ResourceStrings.GetString( "resAppName" );

            dlg.Content.Image = ResourceImages.GetBitmap( "LinkDownload" );
            dlg.Content.ImageSize = new NSize( 48, 48 );
            dlg.ProgressType = TaskDialogProgressType.Standard;

            // Behavior
            dlg.TimerInterval = 20;
            dlg.EnableTimer = true;
            dlg.Cancelable = false;

            // Events
            dlg.Notify += taskDialogCallBack;

            dlg.PreferredWidth = 600;

            // The only user button has Id 100, which HandleButtonClick treats as cancel;
            // DefaultButtonId 101 matches its start-or-close branch.
            NPushButtonElement exit = new NPushButtonElement() { Style = dlg.Content.Style, Text = ResourceStrings.GetString( "resCancel" ), Id = 100 };
            dlg.UserButtons = new NPushButtonElement[] { exit };
            dlg.DefaultButtonId = 101;

            return dlg;
        }
        #endregion

        #region Properties

        public bool DownloadError { get; private set; }

        public bool Cancelled { get; private set; }

        public Instrument Instrument { get; private set; }

        #endregion

        #region Download Dialog

        private void StartDownloadThread( Instrument inst )
        {
            this.DownloadError = false;
            // Each run gets a new OffLoad with its own subscriptions, so handlers from an earlier
            // instance are not reused.
            this.fd = new OffLoad( opts );          // setup new class references to be safe
            this.fd.OnNotification += this.FdOnNotification;
            this.fd.OnPercentComplete += this.FdOnPercentComplete;
            this.fd.OnError += this.FdOnError;
            this.fd.OnFinished += this.FdOnFinished;
            // Harvest runs on the new thread and receives inst as the Start argument.
            this.downloadThread = new Thread( this.fd.Harvest );
            this.downloadThread.Start( inst );
        }

        private void FdOnFinished()
        {
            // Invoke blocks the worker until FinishDownloadNotifier has run on the UI thread, so
            // Instrument and the flags are set before the worker carries on.
            Invoke( new MethodInvoker( this.FinishDownloadNotifier ) );
        }

        private void FdOnError()
        {
            // Only the error flag is set here; once FdOnFinished marks the run finished, the timer
            // sees DownloadError and leaves the dialog open with the exclamation icon.
            this.iconUpdate.FireAndForget( SystemImage.Exclamation );
            this.DownloadError = true;
        }

        private void FdOnPercentComplete( int percent )
        {
            if( this.InvokeRequired )
            {
                Invoke( (Action<Int32>) this.FdOnPercentComplete, percent );
            }
            else
            {
                // Nonzero values are bumped by one and capped, so 0 stays 0, 49 shows as 50 and
                // 100 would be 101 but becomes 100.
                int p = ( percent == 0 ) ? percent : percent + 1;
                if( p > 100 ) p = 100;
                Interlocked.Exchange( ref this.downloadProgress, p );
                this.dlg.ProgressBar.Value = this.downloadProgress;
                this.dlg.ProgressBar.Refresh();
            }
        }

        private void FdOnNotification( string notificationMessage )
        {
            this.TaskDialogUpdater( notificationMessage );
        }

        private void FinishDownloadNotifier()
        {
            // Runs on the UI thread via Invoke, so these writes do not race the timer tick
            // handler.
            this.Instrument = this.fd.Result;
            this.downloadRunning = false;
            dlFinished = true;
        }

        private delegate void DoTaskDialogUpdate( String contentText );

        private void TaskDialogUpdater( String text )
        {
            if( this.InvokeRequired )
            {
                // Re-enters this method through tdUpdate on the UI thread, where the else branch
                // updates the text.
                Invoke( this.tdUpdate, text );
            }
            else
            {
                dlg.Content.Text = text;
                dlg.Content.Refresh();
            }
        }

        private delegate void DoTaskDialogUpdateIcon( SystemImage imag );

        private void TaskDialogIconUpdater( SystemImage desiredIcon )
        {
            if( this.InvokeRequired )
            {
                Invoke( this.iconUpdate, desiredIcon );
            }
            else
            {
                this.dlg.Content.Image = NSystemImages.GetImage( desiredIcon );
                // System icons are shown at 32 by 32, smaller than the 48 by 48 download image set
                // at creation.
                this.dlg.Content.ImageSize = new NSize( 32, 32 );
            }
        }

        internal void Show()
        {
            this.dlg.Show( this );
        }

        private void OnCallBack( object sender, NTaskDialogEventArgs e )
        {

            switch( e.Notification )
            {
                case TaskDialogNotification.ButtonClick:
                    this.HandleButtonClick( e, sender );
                    break;

                case TaskDialogNotification.TimerTick:
                    this.HandleTimerTick( e );
                    break;
            }

        }

        private void HandleButtonClick( NTaskDialogEventArgs e, object sender )
        {
            // The sender is cast to a push button, so this handler expects button notifications
            // only.
            int id = ( (NPushButtonElement) sender ).Id;

            switch( id )
            {
                case 100:
                    this.fd.AbortOperation = true;
                    this.fd.Cancel();
                    this.Cancelled = true;
                    // Returning here skips setting e.Cancel, so this click is not suppressed,
                    // unlike clicks that reach the end of the method.
                    return;

                case 101:
                    // A first press starts the download and disables the button; a press after the
                    // run has finished closes the form and drops the OffLoad reference.
                    if( !this.downloadRunning && !dlFinished )
                    {
                        this.downloadRunning = true;
                        dlFinished = false;
                        this.DownloadError = false;
                        ( (NPushButtonElement) sender ).Enabled = false;
                        this.StartDownloadThread( this.Instrument );
                    }
                    else if( dlFinished )
                    {
                        e.Form.Close();
                        this.fd = null;
                        return;
                    }
                    break;

            }
            // Suppresses the click so the dialog stays open while the download runs.
            e.Cancel = true;
        }

        private void HandleTimerTick( NTaskDialogEventArgs e )
        {
            if( dlFinished )
            {
                // After an error the finished dialog is left open so the user sees the exclamation
                // icon.
                if( !this.DownloadError )
                {
                    e.Form.Close();
                    e.Form.Dispose();
                }
            }
            // downloadRunning is set before the thread starts, so later ticks skip this; after
            // finishing, dlFinished stays true, so no second run begins.
            if( !this.downloadRunning && !dlFinished )
            {
                this.downloadRunning = true;
                dlFinished = false;
                this.DownloadError = false;
                // Instrument is assigned only in FinishDownloadNotifier, so a fresh dialog passes
                // its default value here.
                this.StartDownloadThread( this.Instrument );
            }//if( !this.downloadRunning && !dlFinished )
        }

        #endregion
    }
}
