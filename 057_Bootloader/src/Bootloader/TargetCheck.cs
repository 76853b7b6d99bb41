/*
 * Judges each reply to a target version query. A TargetVersion is logged next to the expected
 * values and, unless relaxed, must be hardware compatible with them. Timeouts count against the
 * retry limit, and a translation error fails at once. Check returns true only for an accepted
 * TargetVersion; a tolerated timeout or any other object gives false.
 */
using System;
using Bootloader.Exceptions;
using Bootloader.WireTypes;
using Elronex.Logging;
using Elronex.MessageHandling;

namespace Bootloader
{
    internal class TargetCheck : CommunicationCheck
    {
        private TargetVersion expectedTarget;
        private readonly ILogger logger;
        private readonly bool relaxed;

        public TargetCheck(TargetVersion expectedTarget, ILogger logger, int retryLimit, bool relaxed) : base(retryLimit)
        {
            this.expectedTarget = expectedTarget;
            this.logger = logger;
            this.relaxed = relaxed;
        }

        public override bool Check(object parameter)
        {
            bool result = false;

            if (parameter is TargetVersion)
            {
                var target = (TargetVersion)parameter;

                var expectedTarget = this.expectedTarget;

                // All six lines are written at Warning level, whether or not the versions match.
                logger.WriteLine(LoggingLevel.Warning, "Device   Target Version: {0}.{1}.{2}", target.MajorVersion, target.MinorVersion, target.Build);
                logger.WriteLine(LoggingLevel.Warning, "Manifest Target Version: {0}.{1}.{2}", expectedTarget.MajorVersion, expectedTarget.MinorVersion, expectedTarget.Build);

                logger.WriteLine(LoggingLevel.Warning, "Device   Target ID: 0x{0}", target.TargetId.ToString("X4"));
                logger.WriteLine(LoggingLevel.Warning, "Manifest Target ID: 0x{0}", expectedTarget.TargetId.ToString("X4"));

                logger.WriteLine(LoggingLevel.Warning, "Device   Hardware Version: {0}", target.HardwareVersion);
                logger.WriteLine(LoggingLevel.Warning, "Manifest Hardware Version: {0}", expectedTarget.HardwareVersion);

                // With relaxed set, an incompatible target shows only in the log lines above and
                // is still accepted.
                if (!relaxed && !expectedTarget.IsHardwareCompatible(target))
                    throw new TargetVersionMismatchException(expectedTarget, target);

                // A good reply clears the count, so the limit applies only to timeouts since the
                // last accepted reply.
                Retries = 0;

                result = true;
            }
            else if (parameter is TimeoutObject)
            {
                // The post-increment compares the old count. With RetryLimit 3, timeouts seen at
                // counts 0, 1 and 2 return false, and the fourth sees 3 and throws.
                if (Retries++ >= RetryLimit)
                    throw new CommunicationFailureException(string.Format("Retries exceeded: {0} allowed.", RetryLimit));
            }
            else if (parameter is TranslationErrorObject)
            {
                // The offending bytes are put in the exception message; no retry is attempted.
                throw new CommunicationFailureException(string.Format("Received invalid target check response message: 0x{0}", (parameter as TranslationErrorObject).ErrorBytes()));
            }

            return result;
        }
    }
}
