/*
 * Holds the firmware-update flow shared by every transport. SetConstraints builds the command
 * sequence and keeps the firmware stream. A subclass's StartBootProc opens its link and runs
 * DoBootload in the background. DoBootload executes the sequence, maps each failure type to a
 * BootResults value and then calls CloseBootload. CloseBootload closes the session and firmware
 * stream, marks Completed and sets WaitHandle, which is the one signal a waiter gets.
 * SetConstraints must run before StartBootProc, PercentComplete or Cancel, because they all use
 * the fields it fills.
 */
using System;
using Bootloader;
using Bootloader.Exceptions;
using Bootloader.WireTypes;
using ISP;
using Elronex.MessageHandling;
using SessionLayer;
using System.Diagnostics;
using System.Threading;

namespace ApplicationLayer
{
    public abstract class BootApp : IDisposable
    {
        /// <summary>
        /// Created unsignalled. Subclasses return it from StartBootProc, and either CloseBootload
        /// or Dispose sets it.
        /// </summary>
        protected readonly ManualResetEvent WaitHandle = new ManualResetEvent(false);
        protected CommunicationTemplate CommunicationTemplate;
        private FirmwareStream _firmwareStream;
        private bool disposed;
        private bool completed;
        private BootResults results;

        public abstract ManualResetEvent StartBootProc();

        /// <summary>
        /// Reads from the firmware stream, so reading it before SetConstraints dereferences a null
        /// field.
        /// </summary>
        public double PercentComplete
        {
            get { return _firmwareStream.PercentComplete; }
        }

        public bool Completed { get { return completed; } protected set { completed = value; } }

        /// <summary>
        /// Stays Unknown, the enum's first and default value, until DoBootload ends. An unexpected
        /// exception also leaves it Unknown.
        /// </summary>
        public BootResults Results { get { return results; } private set { results = value; } }

        public virtual void Cancel()
        {
            CommunicationTemplate.Cancel();
        }

        public virtual void SetConstraints(TargetVersion targetVersion, ApplicationVersion applicationVersion,FirmwareStream firmwareStream, int retryLimit, bool relaxed)
        {
            _firmwareStream = firmwareStream;
            CommunicationTemplate = new CommunicationTemplate(
                StandardTemplateFactory.StandardSequence(targetVersion, applicationVersion, firmwareStream, retryLimit, relaxed));
        }

        /// <summary>
        /// Turns a check code from the device into log text. For example, 0x51 gives "CRC Mismatch"
        /// and 0x07 gives "Unknown Check Code: 0x07".
        /// </summary>
        protected static string GetImageCheckReason(byte checkReason)
        {
            switch (checkReason)
            {
                case 0x01:
                    return "Success";
                case 0x51:
                    return "CRC Mismatch";
                case 0x52:
                    return "Program size error (too small)";
                case 0x53:
                    return "Program size error (too big)";
                case 0x54:
                    return "Target Hardware Error";
            }

            return string.Format("Unknown Check Code: 0x{0}", checkReason.ToString("X2"));
        }

        /// <summary>
        /// Same mapping for acknowledgement codes. 0xA0 is the value BootAppConfigurator puts into
        /// the expected version replies.
        /// </summary>
        protected static string GetNackReason(byte nackCode)
        {
            switch (nackCode)
            {
                case 0x00:
                    return "Programmer First Attempt";
                case 0x01:
                    return "Programmer Retry";
                case 0xA0:
                    return "Target ACK";
                case 0xAA:
                    return "NACK: General or Unknown reason";
                case 0xAB:
                    return "NACK: Communications or CRC Error";
                case 0xAC:
                    return "NACK: Invalid command";
                case 0xAD:
                    return "NACK: Invalid address";
                case 0xAE:
                    return "NACK: Invalid data";
                case 0xAF:
                    return "NACK: Target Hardware Error";
                case 0xB0:
                    return "NACK: Target Busy";
            }

            return string.Format("Unknown return code: 0x{0}", nackCode.ToString("X2"));
        }

        public enum BootResults
        {
            Unknown,
            Passed,
            TargetVersionMismatch,
            ApplicationVersionMismatch,
            FailedWhileProgramming,
            FailedImageCheck,
            CommunicationsFailure
        }
         
        /// <summary>
        /// Runs on the background thread. The catch clauses go from specific exceptions to
        /// Exception, so each known failure gets its own result and console report. The finally
        /// block closes the session whatever happened, so the waiter is released whether the update
        /// passed or failed.
        /// </summary>
        public void DoBootload(ISession session)
        {
            try
            {
                // Opening happens inside the try, so a failure to open is also reported and still
                // leads to CloseBootload.
                session.Open();
                CommunicationTemplate.Execute(session);
                // Debug.WriteLine is compiled only into DEBUG builds.
                Debug.WriteLine(session);
                // Reached only if every step of the sequence returned without throwing.
                Results = BootResults.Passed;
            }
            catch (TargetVersionMismatchException e)
            {
                Console.WriteLine("Target mismatch between image file and expected");
                Console.WriteLine("Device   Target Version: {0}.{1}.{2}", e.ActualTargetVersion.MajorVersion, e.ActualTargetVersion.MinorVersion, e.ActualTargetVersion.Build);
                Console.WriteLine("Manifest Target Version: {0}.{1}.{2}", e.ExpectedTargetVersion.MajorVersion, e.ExpectedTargetVersion.MinorVersion, e.ExpectedTargetVersion.Build);
                Console.WriteLine("Device   Target ID: {0}", e.ActualTargetVersion.TargetId);
                Console.WriteLine("Manifest Target ID: {0}", e.ExpectedTargetVersion.TargetId);
                Console.WriteLine("Device   Hardware Version: {0}", e.ActualTargetVersion.HardwareVersion);
                Console.WriteLine("Manifest Hardware Version: {0}", e.ExpectedTargetVersion.HardwareVersion);
                Results = BootResults.TargetVersionMismatch;
            }
            catch (ApplicationVersionMismatchException e)
            {
                Console.WriteLine("Target mismatch between image file and expected");
                Console.WriteLine("Device   Application Version: {0}.{1}.{2}", e.ActualApplicationVersion.MajorVersion, e.ActualApplicationVersion.MinorVersion, e.ActualApplicationVersion.Build);
                Console.WriteLine("Manifest Application Version: {0}.{1}.{2}", e.ExpectedApplicationVersion.MajorVersion, e.ExpectedApplicationVersion.MinorVersion, e.ExpectedApplicationVersion.Build);
                Console.WriteLine("Device reports serial number as : {0}", e.ActualApplicationVersion.SerialNumber);
                Results = BootResults.ApplicationVersionMismatch;
            }
            catch (AcknowledgementException e)
            {
                // Prints the code and the command it answered as two hex digits each. For example,
                // 0xAB prints with "NACK: Communications or CRC Error".
                Console.WriteLine("Device NACK: 0x{0} : {1}", e.ActualReplyCode.AcknowledgementResponse.ToString("X2"), GetNackReason(e.ActualReplyCode.AcknowledgementResponse));
                Console.WriteLine("Device cmd echo: {0}", e.ActualReplyCode.CommandEcho.ToString("X2"));
                Results = BootResults.FailedWhileProgramming;
            }
            catch (ImageCheckException e)
            {
                Console.WriteLine("Device reports image check failure. 0x{0} : {1}", e.ActualCode.AcknowledgementResponse.ToString("X2"), GetImageCheckReason(e.ActualCode.CheckResponse));
                Results = BootResults.FailedImageCheck;
            }
            catch (CommunicationFailureException e)
            {
                Console.WriteLine("Timeout limit has been reached: {0}", e.Message);
                Results = BootResults.CommunicationsFailure;
            }
            catch (Exception e)
            {
                Console.WriteLine("Unexpected Exception: {0} {1} {2}", e.Message, Environment.NewLine, e.StackTrace);
                Results = BootResults.Unknown;
            }
            finally
            {
                CloseBootload(session);
            }
        }

        /// <summary>
        /// WaitHandle is set after the session and stream are closed and Completed is true, so a
        /// waiter that wakes sees the finished state.
        /// </summary>
        public void CloseBootload(ISession session)
        {
            // Completed becomes true only when all three close steps succeed. If one throws,
            // Completed stays false and the exception propagates, but the finally below still
            // releases the waiter.
            try
            {
                session.Close();
                session.Dispose();
                _firmwareStream.Close();
                Completed = true;
            }
            finally
            {
                try
                {
                    WaitHandle.Set();
                }
                catch (ObjectDisposedException)
                {
                    // Dispose closed the handle while the update ran; it set it first, so the
                    // waiter is released.
                }
            }
        }

        /// <summary>
        /// Sets the handle before disposing it, so any thread still waiting wakes up instead of
        /// blocking forever. Any later call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    WaitHandle.Set();
                    WaitHandle.Dispose();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
