/*
 * Reads an instrument's data over an infrared adapter, reporting progress, status text, errors and
 * completion through events. Harvest opens the connection and always reads the settings first. It
 * then sets the instrument clock, reads the session log and reads the periodic log, each only when
 * its DownloadOptions flag is set. Cancel can be called from another thread and forwards to the
 * device API once Harvest has obtained it.
 */
using System;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Trace;
using Elronex.Internationalization;


namespace MELVATIA.StellarSeries
{
    public class OffLoad
    {
        public delegate void PercentCompleteEventHandler(int percent);
        public event PercentCompleteEventHandler OnPercentComplete;
        /// <summary>
        /// Raising an event with no subscribers does nothing. Handlers run synchronously on
        /// whichever thread is running Harvest, so UI subscribers may need to marshal.
        /// </summary>
        protected void FireOnPercentCompleteEvent(int percent)
        {
            if (OnPercentComplete != null)
                OnPercentComplete(percent);
        }

        public delegate void NotificationEventHandler(string notificationMessage);
        public event NotificationEventHandler OnNotification;
        protected void FireOnNotification(string notification)
        {
            if (OnNotification != null)
                OnNotification(notification);
        }

        public delegate void ErrorEventHandler();
        public event ErrorEventHandler OnError;
        protected virtual void FireOnError()
        {
            if (OnError != null)
                OnError();
        }


        public delegate void FinishEventHandler();
        public event FinishEventHandler OnFinished;
        protected virtual void FireOnFinished()
        {
            if (OnFinished != null)
                OnFinished();
        }

        public bool AbortOperation { get; set; }

        readonly DownloadOptions options;
        /// <summary>
        /// This is null until Harvest has opened the connection. A Cancel before that point only
        /// sets AbortOperation.
        /// </summary>
        IDeviceApi deviceApi = null;

        public void Cancel()
        {
            AbortOperation = true;

            if (deviceApi != null)
                deviceApi.Cancel();
        }

        /// <summary>
        /// The options value is a set of flags, and Harvest tests each one on its own. For example,
        /// Session | Periodic downloads both logs but leaves the instrument clock unchanged.
        /// </summary>
        public OffLoad(DownloadOptions options)
        {
            this.options = options;
        }


        /// <summary>
        /// This is assigned only after every requested step succeeds. If any call throws, Harvest
        /// leaves it unchanged.
        /// </summary>
        public Instrument Result { get; private set; }

        public void Harvest(object param)
        {
            try
            {
                using (var con = IrAdapter.New())
                {
                    // The baud rate is set before Open, so the link opens at 9600.
                    con.ChangeBaud(9600);
                    con.Open();
                    IDeviceApi api = StellarDeviceBase.GetApi(con);
                    deviceApi = api;

                    var result = api.GetSettingsLegacy(con, FireOnPercentCompleteEvent);

                    // This writes the host's local time to the instrument. It runs after the
                    // settings read, so those settings show the clock as it was before the change.
                    if ((options & DownloadOptions.SetTime) == DownloadOptions.SetTime)
                    {
                        api.CallEx<Elronex.Stellar.Data.Acknowledgement>(
                            StellarInteraction.CallType.SetDateTime,
                            new Elronex.Stellar.Data.DateTimeParameter(DateTime.Now),
                            Elronex.Stellar.Data.Acknowledgement.Deserialize, con);
                    }

                    if ((options & DownloadOptions.Session) == DownloadOptions.Session)
                    {
                        var sessionLogs = api.GetSessionLog(con, FireOnPercentCompleteEvent);
                        result.SessionLog = sessionLogs;
                    }

                    // Progress is reset to 0 between the session and periodic phases. This happens
                    // even when no periodic log is requested.
                    FireOnPercentCompleteEvent(0);
                    if ((options & DownloadOptions.Periodic) == DownloadOptions.Periodic)
                    {
                        var periodicLogs = api.GetPeriodicLog(con, FireOnPercentCompleteEvent);
                        result.PeriodicLog = periodicLogs;
                    }

                    Result = result;
                }
                Logger.WriteLine("Done sending SetExclusiveMode");
                FireOnNotification(ResourceStrings.GetString("resDownloadFinished"));
            }
            catch (ArgumentNullException) //happens when autodetec fails
            {
                Logger.WriteLine("No device attached... AutoDetect failure");
                FireOnNotification(ResourceStrings.GetString("resDownloadFailure"));
                FireOnError();
            }
            catch (Exception e)
            {
                string msg = string.Format("Unknown Exception in Download Exception:{0}...", e.Message);
                Logger.WriteLine(msg);
                FireOnNotification(ResourceStrings.GetString("resDownloadFailure"));
                FireOnError();
            }
            finally
            {
                // OnFinished is raised on success and on failure alike, as the last event of every
                // Harvest call.
                Logger.WriteLine("download thread finished");
                FireOnFinished();
            }
        }
    }
}
