/*
 * Runs a bootload over one port for several updates in turn, each with its own protocol template.
 * SetTemplates supplies the update/template pairs. DoBootload opens the port, switches the port's
 * network layer to each update before running its template, and afterwards sends the last command
 * only to templates whose progress passed. Cancel marks the run cancelled and stops the running
 * template, so later templates are marked aborted without running. The combined outcome is stored
 * in Results before CloseBootload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bootloader.Exceptions;
using Bootloader.Translator;
using Elronex.Logging;
using Elronex.MessageHandling;
using ispbase.ApplicationLayer;
using MessageHandling;

namespace ApplicationLayer
{
    /// <summary>
    /// Boots several devices over one link: each update runs its template with its own framer, protocol and
    /// translator, and the end operations (commit) are sent once every template has run, to the updates that passed.
    /// </summary>
    public abstract class MultipleBootApp : BootApp
    {
        /// <summary>
        /// Each pair ties an update, which supplies the framer, protocol, translator and progress,
        /// to the template that talks to its device.
        /// </summary>
        private List<Tuple<Update, ProtocolTemplate>> _templates = new List<Tuple<Update, ProtocolTemplate>>();
        /// <summary>
        /// Set only while a template runs, so Cancel knows which one to stop.
        /// </summary>
        private ProtocolTemplate _running;
        private bool _cancelled;

        protected MultipleBootApp(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// One progress per update, in template order.
        /// </summary>
        public IEnumerable<Progress> Progresses
        {
            // The Select runs again on each enumeration, so callers see each update's current
            // result.
            get { return _templates.Select(t => t.Item1.CurrentProgress); }
        }

        public void SetTemplates(List<Tuple<Update, ProtocolTemplate>> templates)
        {
            // The list is kept by reference, not copied.
            _templates = templates;
        }

        public override void Cancel()
        {
            _cancelled = true;
            // Copied to a local so that if _running is cleared between the check and the call, the
            // call does not hit null.
            var running = _running;
            if (running != null)
            {
                running.Cancel();
            }
        }

        /// <summary>
        /// Runs every template over the port, then the end operations of those that passed. Results is Passed when
        /// all passed, UserAborted when cancelled, else Failed; "Updates Failed" is logged on failure.
        /// </summary>
        public new void DoBootload(IPort port)
        {
            // Combination rule: any UserAborted makes the total UserAborted, even after an earlier
            // failure. Any other non-passed result makes it Failed, but only while the total is
            // still Passed. E.g. Passed, then TargetVersionMismatch, then UserAborted gives Failed
            // and then UserAborted.
            var results = BootResults.Passed;
            try
            {
                port.Open();
                foreach (var template in _templates)
                {
                    var progress = template.Item1.CurrentProgress;
                    // After a cancel, the remaining updates are marked aborted without touching
                    // the device.
                    if (_cancelled)
                    {
                        progress.Results = BootResults.UserAborted;
                        results = BootResults.UserAborted;
                        continue;
                    }

                    _running = template.Item2;
                    // The layer must be switched before Execute, because the template's writes and
                    // reads go through the port's current framer, protocol and translator.
                    SwitchTo(port, template.Item1);
                    progress.Results = Execute(template.Item2, port);
                    if (progress.Results == BootResults.UserAborted)
                    {
                        results = BootResults.UserAborted;
                    }
                    else if (progress.Results != BootResults.Passed && results == BootResults.Passed)
                    {
                        results = BootResults.Failed;
                    }
                }
                _running = null;

                // End operations run only after every template has run, and only for updates that
                // passed. A cancel does not stop them for those updates.
                foreach (var template in _templates.Where(t => t.Item1.CurrentProgress.Results == BootResults.Passed))
                {
                    SwitchTo(port, template.Item1);
                    template.Item2.ExecuteLastCommand(port);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLine(LoggingLevel.Error, "Unexpected Exception: {0} {1} {2}", e.Message, Environment.NewLine, e.StackTrace);
                // An exception outside Execute, such as one from Open or from an end operation,
                // overrides any combined result with Failed.
                results = BootResults.Failed;
            }
            finally
            {
                if (results == BootResults.Failed)
                {
                    Logger.WriteLine(LoggingLevel.Error, "Updates Failed");
                }
                Results = results;
                // Results is set and the bootload closed on every path, including after an
                // exception.
                CloseBootload(port);
            }
        }

        private static void SwitchTo(IPort port, Update update)
        {
            var layer = port as ISwitchableNetworkLayer;
            if (layer != null)
            {
                layer.SetNetworkLayer(update.Framer, update.Protocol, update.Translator);
            }
        }

        /// <summary>
        /// Runs one template and maps its outcome as BootApp.DoBootload does.
        /// </summary>
        private BootResults Execute(ProtocolTemplate template, IPort port)
        {
            try
            {
                template.Execute(port);
                // A template that ends cancelled reports UserAborted rather than Passed.
                return template.Status == Status.Cancelled ? BootResults.UserAborted : BootResults.Passed;
            }
            catch (TargetVersionMismatchException)
            {
                return BootResults.TargetVersionMismatch;
            }
            catch (ApplicationVersionMismatchException)
            {
                return BootResults.ApplicationVersionMismatch;
            }
            catch (AcknowledgementException nack)
            {
                // The acknowledgement byte is logged as two hex digits, e.g. 176 is written as B0.
                Logger.WriteLine(LoggingLevel.Error, "Device NACK: 0x{0} : {1}", nack.ActualReplyCode.AcknowledgementResponse.ToString("X2"), GetNackReason(nack.ActualReplyCode.AcknowledgementResponse));
                return BootResults.FailedWhileProgramming;
            }
            catch (ImageCheckException ice)
            {
                Logger.WriteLine(LoggingLevel.Error, "Device reports image check failure. 0x{0} : {1}", ice.ActualCode.AcknowledgementResponse.ToString("X2"), GetImageCheckReason(ice.ActualCode.CheckResponse));
                return BootResults.FailedImageCheck;
            }
            catch (PacketValidationException pe)
            {
                Logger.WriteLine(LoggingLevel.Error, "Packet validation error: \n{0}", pe.ToString());
                return BootResults.ProtocolValidationFailure;
            }
            catch (CommunicationFailureException cfe)
            {
                Logger.WriteLine(LoggingLevel.Error, "Timeout limit has been reached: {0}", cfe.Message);
                return BootResults.CommunicationsFailure;
            }
            catch (Exception e)
            {
                Logger.WriteLine(LoggingLevel.Error, "Unexpected Exception: {0} {1} {2}", e.Message, Environment.NewLine, e.StackTrace);
                return BootResults.Unknown;
            }
        }
    }
}
