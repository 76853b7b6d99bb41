/*
 * Starts the ELRONEX Link Windows Forms application and routes its failures. Main first hooks two
 * handlers: Windows Forms thread exceptions go to an Abort/Retry/Ignore dialog, and unhandled
 * domain exceptions are written to the Windows event log. It then registers the Nevron license,
 * applies the culture from settings, and shows the splash modally, followed by the main UI. An
 * exception thrown straight out of that sequence is handed to the event-log handler as a
 * terminating error. The culture is set before any form is constructed.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Elronex.Internationalization;
using Elronex.Link.Properties;
using Elronex.Link.UI;
using Nevron;

namespace Elronex.Link
{
    public class Program
    {
        /// <summary>
        /// Windows Forms requires a single-threaded apartment for COM-based features such as common
        /// dialogs and the clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The handlers are attached before any form exists, so failures during the splash are
            // already covered.
            Application.ThreadException += ApplicationOnThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            try
            {
                //Nevron charts trial key.
                var key = new NLicense("YOUR-NEVRON-LICENSE-KEY");
                NLicenseManager.Instance.SetLicense(key);
                NLicenseManager.Instance.LockLicense = true;

                //Initialize the user's language preferences.
                InitializeLocalizationParameters();

                //Show the ELRONEX Link Splash Screen.
                using (ElronexLinkSplash elronexLinkSplash = new ElronexLinkSplash())
                {
                    // ShowDialog runs a modal loop, so the main UI is only created after the
                    // splash closes.
                    elronexLinkSplash.ShowDialog();
                }

                //Show the main user interface.
                ElronexLinkFunctionalUI elronexLinkUI = new ElronexLinkFunctionalUI();
                // The main window also runs modally through ShowDialog rather than
                // Application.Run, so Main returns and the process ends when it closes.
                elronexLinkUI.ShowDialog();
            }
            catch (Exception exception)
            {
                //Application had unrecoverable error.
                CurrentDomainOnUnhandledException(AppDomain.CurrentDomain, new UnhandledExceptionEventArgs(exception, true));
            }
        }

        /// <summary>
        /// Handles exceptions raised on the UI thread. The result starts as Cancel so that, if the
        /// dialog itself throws, the Abort check below does not trigger. Retry and Ignore both
        /// simply return and let the application continue.
        /// </summary>
        static void ApplicationOnThreadException(object sender, ThreadExceptionEventArgs threadExceptionEventArgs)
        {
            var result = DialogResult.Cancel;
            try
            {
                result = ShowThreadExceptionDialog("ELRONEX Link Forms Error", threadExceptionEventArgs.Exception);
            }
            catch
            {
                try
                {
                    // The AbortRetryIgnore result is not read here, because the finally exits
                    // whichever button is pressed.
                    MessageBox.Show("Fatal Windows Forms Error", "Fatal Windows Forms Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);
                }
                finally
                {
                    Application.Exit();
                }
            }

            //Exits the program when the user clicks Abort.
            if (result == DialogResult.Abort)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Logs under the source "ELRONEXLinkUnhandledException", creating it in the "ELRONEXLink"
        /// log on first use. Source creation typically needs administrative rights, and any failure
        /// here falls into the catch, which shows a message box and exits.
        /// </summary>
        static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs eArgs)
        {
            try
            {
                // If ExceptionObject is not an Exception, this cast throws and control moves to
                // the catch below.
                var exception = (Exception)eArgs.ExceptionObject;
                const string errorMsg = "An application error has occured. Please contact the administrator" +
                                      " with the following information:\n\n";

                //Create the event log if the ELRONEX Link source doesn't exist.
                if (!EventLog.SourceExists("ELRONEXLinkUnhandledException"))
                {
                    EventLog.CreateEventSource("ELRONEXLinkUnhandledException", "ELRONEXLink");
                }

                //Log the error in the event log.
                var eventLog = new EventLog { Source = "ELRONEXLinkUnhandledException" };
                // The entry is the fixed prefix, then the exception message, then "Stack Trace:"
                // and the trace.
                eventLog.WriteEntry(errorMsg + exception.Message + "\n\nStack Trace:\n" + exception.StackTrace);
            }
            catch (Exception exc)
            {
                try
                {
                    MessageBox.Show("Fatal Non-UI Error. Could not write the error to the event log." + " Reason: " + exc.Message, "Fatal Non-UI Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Initializes the language settings for the application.
        /// </summary>
        static void InitializeLocalizationParameters()
        {
            string cultureInfo = Settings.Default.DesiredCulture;

            // An empty setting means the installed OS UI culture is used. An unknown name makes
            // the CultureInfo constructor throw, which Main's catch sends to the event-log
            // handler.
            if(cultureInfo == string.Empty)
            {
                ResourceStrings.SetCurrentCultureInfo(CultureInfo.InstalledUICulture);
            }
            else
            {
                var desiredCultureInfo = new CultureInfo(cultureInfo);
                ResourceStrings.SetCurrentCultureInfo(desiredCultureInfo);
            }
        }

        static DialogResult ShowThreadExceptionDialog(string title, Exception exception)
        {
            const string errorMessage = "An application error occurred. Please contact the adminstrator with the following information:\n\n";
            // For example, a message "Boom" produces the prefix, then "Boom", a blank line, "Stack
            // Trace:" and the trace lines.
            string completeErrorMessage = errorMessage + exception.Message + "\n\nStack Trace:\n" + exception.StackTrace;

            // Returns the button the user clicked, and only Abort is acted on by
            // ApplicationOnThreadException.
            return MessageBox.Show(completeErrorMessage, title, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);
        }
    }
}
