/*
 * Builds the bootloader's operation lists as lazy iterators, pairing each command with the check
 * its reply must pass. Nothing is created until the caller enumerates, so the firmware stream's
 * transmission units are pulled only when the sequence reaches them. Command ids 0x11 to 0x16
 * match the ids the translator uses to pick a reply decoder, and each acknowledgement check
 * expects 0xA0 with the command id echoed.
 */
namespace Bootloader
{
    using System.Collections.Generic;
    using Elronex.MessageHandling;
    using WireTypes;

    public static class StandardTemplateFactory
    {
        /// <summary>
        /// Yields target query, application version, erase, one segment write per transmission
        /// unit, verify and restart, in that order; with 10 units that is 3 + 10 + 1 + 1 = 15
        /// operations.
        /// </summary>
        public static IEnumerable<Operation> StandardSequence(TargetVersion expectedTarget, ApplicationVersion expectedApplication, FirmwareStream firmwareStream, int retryLimit, bool relaxed)
        {
            // relaxed is passed only to the two version checks; the other checks take just the
            // expected code and the retry limit.
            var targetCheck = new TargetCheck(expectedTarget, retryLimit, relaxed);
            Expectation targetExpectation = new Expectation(targetCheck);
            // The target query carries a fixed three-byte payload; apart from segment writes, the
            // other commands send empty payloads.
            var targetVersionCommand = new Command(new byte[] { 0x4d, 0x53, 0x41 }, 0x11);
            yield return new Operation(targetVersionCommand, targetExpectation);

            var applicationVersionCheck = new ApplicationVersionCheck(expectedApplication, retryLimit, relaxed);
            Expectation applicationExpectation = new Expectation(applicationVersionCheck);
            var applicationVersionCommand = new Command(new byte[0], 0x12);
            yield return new Operation(applicationVersionCommand, applicationExpectation);

            var eraseImageCheck = new EraseImageCheck(new ReplyCode { AcknowledgementResponse = 0xA0, CommandEcho = 0x13 }, retryLimit);
            Expectation eraseImageExpectation = new Expectation(eraseImageCheck);
            var eraseImageCommand = new Command(new byte[0], 0x13);
            yield return new Operation(eraseImageCommand, eraseImageExpectation);

            // A fresh check and expectation are built for every segment, so no check object is
            // shared between segment operations.
            foreach (var segment in firmwareStream.TransmissionUnits())
            {
                var acknowledgementCheck = new AcknowledgementCheck(new ReplyCode { AcknowledgementResponse = 0xA0, CommandEcho = 0x14 },  retryLimit);
                Expectation acknowledgementExpectation = new Expectation(acknowledgementCheck);
                var applicationSegmentCommand = new Command(segment, 0x14);
                yield return new Operation(applicationSegmentCommand, acknowledgementExpectation);
            }

            // Verification decodes to a CheckCode, so the expected value adds CheckResponse 1 to
            // the usual acknowledgement and echo.
            var verifyImageCheck = new VerifyImageCheck(new CheckCode { AcknowledgementResponse = 0xA0, CommandEcho = 0x15, CheckResponse = 1 }, retryLimit);
            Expectation verifyImageExpectation = new Expectation(verifyImageCheck);
            var verifyImageCommand = new Command(new byte[0], 0x15);
            yield return new Operation(verifyImageCommand, verifyImageExpectation);

            var restartCheck = new AcknowledgementCheck(new ReplyCode { AcknowledgementResponse = 0xA0, CommandEcho = 0x16 }, retryLimit);
            Expectation restartExpectation = new Expectation(restartCheck);
            var restartCommand = new Command(new byte[0], 0x16);
            yield return new Operation(restartCommand, restartExpectation);
        }

        /// <summary>
        /// Repeats the target query through verify 1000 times before a single restart; with 10
        /// units each pass yields 3 + 10 + 1 = 14 operations, 14,001 in total counting the restart.
        /// </summary>
        public static IEnumerable<Operation> DebugSequence(TargetVersion expectedTarget, ApplicationVersion expectedApplication, FirmwareStream firmwareStream, int retryLimit, bool relaxed)
        {
            for (int restartCount = 0; restartCount < 1000; restartCount++)
            {
                var targetCheck = new TargetCheck(expectedTarget, retryLimit, relaxed);
                Expectation targetExpectation = new Expectation(targetCheck);
                var targetVersionCommand = new Command(new byte[] { 0x4d, 0x53, 0x41 }, 0x11);
                yield return new Operation(targetVersionCommand, targetExpectation);

                var applicationVersionCheck = new ApplicationVersionCheck(expectedApplication, retryLimit, relaxed);
                Expectation applicationExpectation = new Expectation(applicationVersionCheck);
                var applicationVersionCommand = new Command(new byte[0], 0x12);
                yield return new Operation(applicationVersionCommand, applicationExpectation);

                var eraseImageCheck = new EraseImageCheck(new ReplyCode { AcknowledgementResponse = 0xA0, CommandEcho = 0x13 }, retryLimit);
                Expectation eraseImageExpectation = new Expectation(eraseImageCheck);
                var eraseImageCommand = new Command(new byte[0], 0x13);
                yield return new Operation(eraseImageCommand, eraseImageExpectation);

                foreach (var segment in firmwareStream.TransmissionUnits())
                {
                    var acknowledgementCheck = new AcknowledgementCheck(new ReplyCode { AcknowledgementResponse = 0xA0, CommandEcho = 0x14 }, retryLimit);
                    Expectation acknowledgementExpectation = new Expectation(acknowledgementCheck);
                    var applicationSegmentCommand = new Command(segment, 0x14);
                    yield return new Operation(applicationSegmentCommand, acknowledgementExpectation);
                }

                // Reset is called once per pass, after that pass's segments have all been yielded
                // and before its verify operation is built.
                firmwareStream.Reset();

                var verifyImageCheck = new VerifyImageCheck(new CheckCode { AcknowledgementResponse = 0xA0, CommandEcho = 0x15, CheckResponse = 1 }, retryLimit);
                Expectation verifyImageExpectation = new Expectation(verifyImageCheck);
                var verifyImageCommand = new Command(new byte[0], 0x15);
                yield return new Operation(verifyImageCommand, verifyImageExpectation);
            }

            // Restart is reached only after all 1000 passes have been enumerated; a caller that
            // stops enumerating early never sends it.
            var restartCheck = new AcknowledgementCheck(new ReplyCode { AcknowledgementResponse = 0xA0, CommandEcho = 0x16 }, retryLimit);
            Expectation restartExpectation = new Expectation(restartCheck);
            var restartCommand = new Command(new byte[0], 0x16);
            yield return new Operation(restartCommand, restartExpectation);
        }
    }
}
