/*
 * Builds the ordered operation lists that drive a bootloader session. Each Operation pairs a
 * Command with an Expectation that wraps a check object, plus the status to report. Every sequence
 * starts with a target version query and an application version query. Depending on the method, it
 * then erases, sends one program command per firmware transmission unit, verifies the image and
 * commits. The sequence methods are iterators: nothing is built and no side effect runs until the
 * consumer advances the enumerator. Every step gets its own check instance built with retryLimit,
 * so retry counts never carry over between steps.
 */
using System.Collections.Generic;
using Bootloader.WireTypes;
using Elronex.Logging;
using Elronex.MessageHandling;

namespace Bootloader
{
    internal static class StandardTemplateFactory
    {
        /// <summary>
        /// Create a list of operations which keep trying until the target
        /// and application version match the expected versions
        /// </summary>
        internal static IEnumerable<Operation> MultiQuerySequence(ispbase.ApplicationLayer.Update update, ILogger logger, int retryLimit)
        {
            // The relaxed flag is fixed to true here, so TargetCheck only logs the device's
            // hardware details and never throws a version mismatch.
            var checkTargetParser = new TargetCheck(update.ExpectedTargetVersion, logger, retryLimit, true);
            var checkTargetExpectation = new Expectation(checkTargetParser);

            // Every sequence in this class sends this same three-byte payload with the version
            // command.
            var checkTargetCommand = new Command(new byte[] { 77, 83, 65 }, (byte)BootloaderCommand.VersionCommand, 0);

            yield return new Operation(checkTargetCommand, checkTargetExpectation, ApplicationLayer.Status.Waking);

            // Both flags are passed as true here. In NoEndSequence and StandardSequence the caller
            // chooses them.
            var checkApplicationParser = new ApplicationVersionCheck(update.ExpectedApplicationVersion, logger, retryLimit, true, true);
            var checkApplicationExpectation = new Expectation(checkApplicationParser);

            var checkApplicationCommand = new Command(new byte[0], (byte)BootloaderCommand.ApplicationVersionCommand, 0);

            yield return new Operation(checkApplicationCommand, checkApplicationExpectation, ApplicationLayer.Status.VersionCheck);

            // Because this is an iterator, the one-second pause blocks the consumer's thread when
            // it asks for the third operation, not when the sequence is requested.
            System.Threading.Thread.Sleep(1000);
            
            // VerifyImageCheck accepts a reply only if it equals this CheckCode: check response
            // 0x01, a control acknowledgement type and an echo of the check command. Any other
            // CheckCode makes it throw.
            var verifyImageParser = new VerifyImageCheck(new CheckCode
                                                {
                                                   CheckResponse = 0x01,
                                                   AcknowledgementResponse = (byte)MessageType.Control,
                                                   CommandEcho = (byte)BootloaderCommand.CheckCommand,
                                                }, retryLimit);

            var verifyImageExpectation = new Expectation(verifyImageParser);

            var verifyImageCommand = new Command(new byte[0], (byte)BootloaderCommand.CheckCommand, 0);

            yield return new Operation(verifyImageCommand, verifyImageExpectation, ApplicationLayer.Status.Verifying);
        }

        /// <summary>
        /// Create a list of operations which checks the versions, erases, programs
        /// and verifies the image of the update, without committing it
        /// </summary>
        internal static IEnumerable<Operation> NoEndSequence(ispbase.ApplicationLayer.Update update, ILogger logger, int retryLimit, bool relaxed, bool allowedDowngrade)
        {
            // Here relaxed comes from the caller. When it is false, TargetCheck throws if the
            // expected target is not hardware compatible with the device.
            var checkTargetParser = new TargetCheck(update.ExpectedTargetVersion, logger, retryLimit, relaxed);
            var checkTargetExpectation = new Expectation(checkTargetParser);

            var checkTargetCommand = new Command(new byte[] { 77, 83, 65 }, (byte)BootloaderCommand.VersionCommand, 0);

            yield return new Operation(checkTargetCommand, checkTargetExpectation, ApplicationLayer.Status.Waking);

            // This line runs only after the consumer advances past the first yield. Started
            // therefore becomes true once the target version operation has been handed out, not
            // when the sequence is requested.
            update.CurrentProgress.Started = true;

            var checkApplicationParser = new ApplicationVersionCheck(update.ExpectedApplicationVersion, logger, retryLimit, relaxed, allowedDowngrade);
            var checkApplicationExpectation = new Expectation(checkApplicationParser);

            var checkApplicationCommand = new Command(new byte[0], (byte)BootloaderCommand.ApplicationVersionCommand, 0);

            yield return new Operation(checkApplicationCommand, checkApplicationExpectation, ApplicationLayer.Status.VersionCheck);

            // The erase reply must be a control acknowledgement that echoes the erase command.
            var eraseImageCheck = new EraseImageCheck(new ReplyCode
                                                        {
                                                            AcknowledgementResponse = (byte)MessageType.Control,
                                                            CommandEcho = (byte)BootloaderCommand.EraseCommand
                                                        }, retryLimit);

            var eraseImageExpectation = new Expectation(eraseImageCheck);

            var eraseImageCommand = new Command(new byte[0], (byte)BootloaderCommand.EraseCommand, 0);

            yield return new Operation(eraseImageCommand, eraseImageExpectation, ApplicationLayer.Status.Erasing);

            // TransmissionUnits is first called only after the erase operation has been consumed.
            // An empty enumeration yields no program steps, and the sequence goes straight to
            // verification.
            foreach (var transmissionUnit in update.FirmwareStream.TransmissionUnits())
            {
                // A new check for each transmission unit keeps each unit's retry count separate
                // from the others.
                var check = new AcknowledgementCheck(new ReplyCode
                {
                    AcknowledgementResponse = (byte)MessageType.Control,
                    CommandEcho = (byte)BootloaderCommand.ProgramCommand
                },
                                                       retryLimit);

                var expectation = new Expectation(check);

                // The unit's bytes become the payload of its program command, in the order the
                // stream yields them.
                var command = new Command(transmissionUnit, (byte)BootloaderCommand.ProgramCommand, 0);

                yield return new Operation(command, expectation, ApplicationLayer.Status.Programming);
            }

            var verifyImageCheck = new VerifyImageCheck(new CheckCode
                                                   {
                                                        CheckResponse = 0x01,
                                                        AcknowledgementResponse = (byte)MessageType.Control,
                                                        CommandEcho = (byte)BootloaderCommand.CheckCommand,
                                                   }, retryLimit);

            var verifyImageExpectation = new Expectation(verifyImageCheck);

            var verifyImageCommand = new Command(new byte[0], (byte)BootloaderCommand.CheckCommand, 0);

            // The sequence ends after verification without a commit step; EndOperation builds that
            // step separately.
            yield return new Operation(verifyImageCommand, verifyImageExpectation, ApplicationLayer.Status.Verifying);
        }

        /// <summary>
        /// Builds the single commit operation, which expects a control acknowledgement echoing the
        /// commit command. Unlike the sequences, it is not an iterator, so it is built as soon as
        /// it is called.
        /// </summary>
        public static Operation EndOperation(ispbase.ApplicationLayer.Update update, ILogger logger, int retryLimit, bool relaxed)
        {
            var acknowledgeMessageCheck = new AcknowledgementCheck(new ReplyCode
                                                                       {
                                                                           AcknowledgementResponse =
                                                                               (byte) MessageType.Control,
                                                                           CommandEcho =
                                                                               (byte) BootloaderCommand.CommitCommand
                                                                       },
                                                                       retryLimit);

            var acknowledgeMessageExpectation = new Expectation(acknowledgeMessageCheck);

            var commitCommand = new Command(new byte[0], (byte) BootloaderCommand.CommitCommand, 0);

            return new Operation(commitCommand, acknowledgeMessageExpectation, ApplicationLayer.Status.Ending);            
        }

        /// <summary>
        /// Create a list of operations which keep trying until the target
        /// and application version match the expected versions, and optionally send an END. 
        /// </summary>
        internal static IEnumerable<Operation> QuerySequence(TargetVersion expectedTarget, ApplicationVersion expectedApplication, ILogger logger, int retryLimit, bool sendEnd)
        {
            // As in MultiQuerySequence, the target and application checks run with both flags set
            // to true, but no pause comes before verification.
            var checkTargetParser = new TargetCheck(expectedTarget, logger, retryLimit, true);
            var checkTargetExpectation = new Expectation(checkTargetParser);

            var checkTargetCommand = new Command(new byte[] { 77, 83, 65 }, (byte)BootloaderCommand.VersionCommand, 0);

            yield return new Operation(checkTargetCommand, checkTargetExpectation, ApplicationLayer.Status.Waking);

            var checkApplicationParser = new ApplicationVersionCheck(expectedApplication, logger, retryLimit, true, true);
            var checkApplicationExpectation = new Expectation(checkApplicationParser);

            var checkApplicationCommand = new Command(new byte[0], (byte)BootloaderCommand.ApplicationVersionCommand, 0);

            yield return new Operation(checkApplicationCommand, checkApplicationExpectation, ApplicationLayer.Status.VersionCheck);

            
            var verifyImageParser = new VerifyImageCheck(new CheckCode
            {
                CheckResponse = 0x01,
                AcknowledgementResponse = (byte)MessageType.Control,
                CommandEcho = (byte)BootloaderCommand.CheckCommand,
            }, retryLimit);

            var verifyImageExpectation = new Expectation(verifyImageParser);

            var verifyImageCommand = new Command(new byte[0], (byte)BootloaderCommand.CheckCommand, 0);

            yield return new Operation(verifyImageCommand, verifyImageExpectation, ApplicationLayer.Status.Verifying);


            // The commit step is appended only when sendEnd is true; otherwise the sequence stops
            // after verification.
            if (sendEnd)
            {
                var acknowledgeMessageCheck = new AcknowledgementCheck(new ReplyCode
                {
                    AcknowledgementResponse = (byte)MessageType.Control,
                    CommandEcho = (byte)BootloaderCommand.CommitCommand
                },
                                                                       retryLimit);

                var acknowledgeMessageExpectation = new Expectation(acknowledgeMessageCheck);

                var commitCommand = new Command(new byte[0], (byte)BootloaderCommand.CommitCommand, 0);

                yield return new Operation(commitCommand, acknowledgeMessageExpectation, ApplicationLayer.Status.Ending);
            }
        }

        /// <summary>
        /// Create a list of operations which keep trying to ensure the target
        /// and application version match the expected versions, and moves through
        /// each step of the update process
        /// </summary>
        internal static IEnumerable<Operation> StandardSequence(TargetVersion expectedTarget, ApplicationVersion expectedApplication, FirmwareStream firmwareStream, ILogger logger, int retryLimit, bool relaxed, bool allowedDowngrade)
        {
            // Runs the same steps as NoEndSequence followed by the commit step. It takes the
            // versions and firmware stream directly and does not mark any progress as started.
            var checkTargetParser = new TargetCheck(expectedTarget, logger, retryLimit, relaxed);
            var checkTargetExpectation = new Expectation(checkTargetParser);

            var checkTargetCommand = new Command(new byte[] { 77, 83, 65 }, (byte)BootloaderCommand.VersionCommand, 0);

            yield return new Operation(checkTargetCommand, checkTargetExpectation, ApplicationLayer.Status.Waking);

            var checkApplicationParser = new ApplicationVersionCheck(expectedApplication, logger, retryLimit, relaxed, allowedDowngrade);
            var checkApplicationExpectation = new Expectation(checkApplicationParser);

            var checkApplicationCommand = new Command(new byte[0], (byte)BootloaderCommand.ApplicationVersionCommand, 0);

            yield return new Operation(checkApplicationCommand, checkApplicationExpectation, ApplicationLayer.Status.VersionCheck);

            var eraseImageCheck = new EraseImageCheck(new ReplyCode
                                                        {
                                                            AcknowledgementResponse = (byte)MessageType.Control,
                                                            CommandEcho = (byte)BootloaderCommand.EraseCommand
                                                        }, retryLimit);
                                                        
            var eraseImageExpectation = new Expectation(eraseImageCheck);

            var eraseImageCommand = new Command(new byte[0], (byte)BootloaderCommand.EraseCommand, 0);

            yield return new Operation(eraseImageCommand, eraseImageExpectation, ApplicationLayer.Status.Erasing);
                       
            // Emits one program operation per transmission unit, each with its own acknowledgement
            // check echoing the program command.
            foreach (var transmissionUnit in firmwareStream.TransmissionUnits())
            {
                var check = new AcknowledgementCheck(new ReplyCode
                {
                    AcknowledgementResponse = (byte)MessageType.Control,
                    CommandEcho = (byte)BootloaderCommand.ProgramCommand
                },
                                                       retryLimit);

                var expectation = new Expectation(check);

                var command = new Command(transmissionUnit, (byte)BootloaderCommand.ProgramCommand, 0);

                yield return new Operation(command, expectation, ApplicationLayer.Status.Programming);
            }

            var verifyImageCheck = new VerifyImageCheck(new CheckCode
                                                   {
                                                        CheckResponse = 0x01,
                                                        AcknowledgementResponse = (byte)MessageType.Control,
                                                        CommandEcho = (byte)BootloaderCommand.CheckCommand,
                                                   }, retryLimit);

            var verifyImageExpectation = new Expectation(verifyImageCheck);

            var verifyImageCommand = new Command(new byte[0], (byte)BootloaderCommand.CheckCommand, 0);

            yield return new Operation(verifyImageCommand, verifyImageExpectation, ApplicationLayer.Status.Verifying);

            // The commit comes last, only after the verify operation has been handed out, and
            // takes the same form that EndOperation builds.
            var acknowledgeMessageCheck = new AcknowledgementCheck(new ReplyCode
                                                                       {
                                                                           AcknowledgementResponse = (byte)MessageType.Control,
                                                                           CommandEcho = (byte)BootloaderCommand.CommitCommand
                                                                       },
                                                                       retryLimit);

            var acknowledgeMessageExpectation = new Expectation(acknowledgeMessageCheck);

            var commitCommand = new Command(new byte[0], (byte)BootloaderCommand.CommitCommand, 0);

            yield return new Operation(commitCommand, acknowledgeMessageExpectation, ApplicationLayer.Status.Ending);
        }
    }
}
