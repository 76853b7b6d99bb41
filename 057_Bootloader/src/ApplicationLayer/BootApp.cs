/*
 * Base class for one firmware update session: it runs a protocol template over a port and turns
 * the outcome into a BootResults value. A caller gives the template and firmware stream through
 * SetConstraints, calls the subclass's StartBootProc, then waits on the returned ManualResetEvent.
 * DoBootload runs on a worker; it sets Results, and then CloseBootload marks Completed, disposes
 * the port and signals that event. ProgrammingStatus, PercentComplete and Cancel read the objects
 * set by SetConstraints, so they need that call first.
 */
using System;
using System.Threading;
using Bootloader;
using Bootloader.Exceptions;
using Bootloader.Translator;
using Bootloader.WireTypes;
using Elronex.Logging;
using Elronex.MessageHandling;

namespace ApplicationLayer
{
    public abstract class BootApp : IDisposable
    {
        /// <summary>
        /// Created unsignaled; CloseBootload and Dispose set it, which releases anyone waiting on
        /// the handle StartBootProc returns.
        /// </summary>
        protected readonly ManualResetEvent WaitHandle = new ManualResetEvent(false);
        protected ProtocolTemplate ProtocolTemplate;
        protected ILogger Logger;
        private FirmwareStream _firmwareStream;
        private bool _disposed;

        /// <summary>
        /// Results holds one of these. The later names are aliases with the same numeric values as
        /// the first ten, so for example Results == kPass is true when Passed was set, and
        /// kScbaCmdFail equals Failed.
        /// </summary>
        public enum BootResults
        {
            Unknown,
            Passed,
            TargetVersionMismatch,
            ApplicationVersionMismatch,
            FailedWhileProgramming,
            FailedImageCheck,
            CommunicationsFailure,
            ProtocolValidationFailure,
            UserAborted,
            /// <summary>Several updates (MultipleBootApp): at least one did not pass.</summary>
            Failed,
            // The names the G1 and M1 firmware updaters read.
            NoError_Passed = Passed, Error_BootFailed = Failed, Error_VersionInvaslid = FailedImageCheck,
            Error_Cancelled = UserAborted, Error_VerReject = ApplicationVersionMismatch,
            Error_MapRejection = TargetVersionMismatch, Error_TimedOut = CommunicationsFailure,
            kPass = Passed, kFail = FailedImageCheck, kProcFail = FailedWhileProgramming, kScbaCmdFail = Failed,
            kComFail = CommunicationsFailure, kCancel = UserAborted, kUnknown = Unknown
        }

        protected BootApp(ILogger logger)
        {
            this.Logger = logger;
        }

        public Status ProgrammingStatus
        {
            // Throws NullReferenceException until SetConstraints has given a template.
            get { return ProtocolTemplate.Status; }
        }

        /// <summary>
        /// Reads the live progress of the firmware stream given to SetConstraints.
        /// </summary>
        public double PercentComplete
        {
            get { return _firmwareStream.PercentComplete; }
        }

        public bool Completed { get; protected set; }
        public BootResults Results { get; protected set; }

        /// <summary>
        /// Subclasses start DoBootload on another thread and return WaitHandle; Results is
        /// meaningful once that handle is signaled.
        /// </summary>
        public abstract ManualResetEvent StartBootProc();

        public virtual void Cancel()
        {
            ProtocolTemplate.Cancel();
        }

        public virtual void SetConstraints(ProtocolTemplate template, FirmwareStream stream)
        {
            ProtocolTemplate = template;
            _firmwareStream = stream;
        }

        /// <summary>
        /// Maps the check result byte of an image check reply to text for the log; an unlisted code
        /// such as 7 gives "Unknown Check Code: 0x07".
        /// </summary>
        protected static string GetImageCheckReason(byte checkReason)
        {
            switch (checkReason)
            {
                case (byte)ISP.Command.ReplyCode.Success:
                {
                    return "Success";
                }
                case (byte)ISP.Command.ReplyCode.CheckCrcMismatch:
                {
                    return "CRC Mismatch";
                }
                case (byte)ISP.Command.ReplyCode.ProgramTooSmall:
                {
                    return "Program size error (too small)";
                }
                case (byte)ISP.Command.ReplyCode.ProgramTooBig:
                {
                    return "Program size error (too big)";
                }
                case (byte)ISP.Command.ReplyCode.HardwareError:
                {
                    return "Target Hardware Error";
                }
                default:
                {
                    return string.Format("Unknown Check Code: 0x{0:X2}", checkReason);
                }
            }
        }

        /// <summary>
        /// Maps the acknowledgement byte of a reply to text for the log. The cases mix two enums,
        /// so their byte values must all differ or the switch does not compile; unlisted bytes are
        /// shown in two-digit hex.
        /// </summary>
        protected static string GetNackReason(byte nackCode)
        {
            switch (nackCode)
            {
                case (byte) IspProtocol.IspAck.ProgrammerFirstAttempt:
                {
                    return "Programmer First Attempt";
                }
                case (byte) IspProtocol.IspAck.ProgrammerRetry:
                {
                    return "Programmer Retry";
                }
                case (byte) IspProtocol.IspAck.TargetAck:
                {
                    return "Target ACK";
                }
                case (byte) IspProtocol.IspAck.TargetNackGeneral:
                {
                    return "NACK: General or Unknown reason";
                }
                case (byte) IspProtocol.IspAck.TargetNackBacCrc:
                {
                    return "NACK: Communications or CRC Error";
                }
                case (byte) IspProtocol.IspAck.TargetNackBadCommand:
                {
                    return "NACK: Invalid command";
                }
                case (byte) IspProtocol.IspAck.TargetNackBadAddress:
                {
                    return "NACK: Invalid address";
                }
                case (byte) IspProtocol.IspAck.TargetNackBadData:
                {
                    return "NACK: Invalid data";
                }
                case (byte) IspProtocol.IspAck.TargetNackHardwareError:
                {
                    return "NACK: Target Hardware Error";
                }
                case (byte) ISP.Command.TargetResponse.NackBusy:
                {
                    return "NACK: Target Busy";
                }
                default:
                {
                    return string.Format("Unknown return code: 0x{0:X2}", nackCode);
                }
            }
        }

        /// <summary>
        /// Runs the whole session on the given port. Each known exception type maps to its
        /// BootResults value, and any other exception maps to Unknown; NACK, image check, packet
        /// and timeout failures are logged first.
        /// </summary>
        public void DoBootload(IPort port)
        {
            try
            {
                port.Open();
                ProtocolTemplate.Execute(port);
                // A template that returns normally counts as Passed unless its status reports
                // cancellation.
                if (ProtocolTemplate.Status == Status.Cancelled)
                {
                    Results = BootResults.UserAborted;
                }
                else
                {
                    Results = BootResults.Passed;
                }
            }
            catch (TargetVersionMismatchException)
            {
                Results = BootResults.TargetVersionMismatch;
            }
            catch (ApplicationVersionMismatchException)
            {
                Results = BootResults.ApplicationVersionMismatch;
            }
            catch (AcknowledgementException nack)
            {
                Logger.WriteLine(LoggingLevel.Error, "Device NACK: 0x{0} : {1}", nack.ActualReplyCode.AcknowledgementResponse.ToString("X2"), GetNackReason(nack.ActualReplyCode.AcknowledgementResponse));
                Logger.WriteLine(LoggingLevel.Error, "Device cmd echo: {0}", nack.ActualReplyCode.CommandEcho.ToString("X2"));
                Results = BootResults.FailedWhileProgramming;
            }
            catch (ImageCheckException ice)
            {
                Logger.WriteLine(LoggingLevel.Error, "Device reports image check failure. 0x{0} : {1}", ice.ActualCode.AcknowledgementResponse.ToString("X2"), GetImageCheckReason(ice.ActualCode.CheckResponse));
                Results = BootResults.FailedImageCheck;
            }
            catch (PacketValidationException pe)
            {
                Logger.WriteLine(LoggingLevel.Error, "Packet validation error: \n{0}", pe.ToString());
                Results = BootResults.ProtocolValidationFailure;
            }
            catch (CommunicationFailureException cfe)
            {
                Logger.WriteLine(LoggingLevel.Error, "Timeout limit has been reached: {0}", cfe.Message);
                Results = BootResults.CommunicationsFailure;
            }
            catch (Exception e)
            {
                Logger.WriteLine(LoggingLevel.Error, "Unexpected Exception: {0} {1} {2}", e.Message, Environment.NewLine, e.StackTrace);
                Results = BootResults.Unknown;
            }
            finally
            {
                // Each path above has assigned Results before this runs, so a waiter woken by the
                // handle reads the final result.
                CloseBootload(port);
            }
        }

        /// <summary>
        /// Completed is set first so it is true even if disposal fails. An ObjectDisposedException
        /// is swallowed, such as one from a wait handle already disposed by Dispose, and the
        /// remaining steps are skipped.
        /// </summary>
        public void CloseBootload(IPort port)
        {
            try
            {
                Completed = true;
                port.Dispose();
                WaitHandle.Set();
            }
            catch (ObjectDisposedException)
            {
            }
        }


        /// <summary>
        /// Signals the wait handle before disposing it so no waiter stays blocked, then closes the
        /// firmware stream if one was given. A second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    WaitHandle.Set();
                    WaitHandle.Dispose();
                    if (_firmwareStream != null)
                    {
                        _firmwareStream.Close();
                    }
                }
            }
            _disposed = true;            
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
