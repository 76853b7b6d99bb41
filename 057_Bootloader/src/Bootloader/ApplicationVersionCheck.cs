/*
 * Accepts the device's reported application version as the reply to a version query, logging the
 * device and manifest versions and the device serial number. In strict mode it rejects the reply
 * unless the manifest version is greater than the device version. Timeouts use the shared retry
 * counter, and an undecodable reply fails at once.
 */
using Bootloader.Exceptions;
using Bootloader.WireTypes;
using Elronex.Logging;
using Elronex.MessageHandling;

namespace Bootloader
{
    internal class ApplicationVersionCheck : CommunicationCheck
    {
        private readonly bool _relaxed;
        private readonly bool _allowDowngrade;
        private ApplicationVersion _applicationVersion;
        private readonly ILogger _logger;

        /// <summary>
        /// relaxed and allowedDowngrade have the same effect here: either one turns off the version
        /// comparison.
        /// </summary>
        public ApplicationVersionCheck(ApplicationVersion applicationVersion, ILogger logger,int retryLimit, bool relaxed, bool allowedDowngrade)
            : base(retryLimit)
        {
            _applicationVersion = applicationVersion;
            _logger = logger;
            _relaxed = relaxed;
            _allowDowngrade = allowedDowngrade;

        }

        public override bool Check(object parameter)
        {
            bool returnVar = false;

            if (parameter is ApplicationVersion)
            {

                ApplicationVersion deviceVersion = (ApplicationVersion)parameter;
                ApplicationVersion softwareVersion = _applicationVersion;

                _logger.WriteLine(LoggingLevel.Debug,"Application Version Result:");
                _logger.WriteLine(LoggingLevel.Debug,
                                  string.Format("Device   Application Version: {0}.{1}.{2}", deviceVersion.MajorVersion,
                                                deviceVersion.MinorVersion,
                                                 deviceVersion.Build));
                _logger.WriteLine(LoggingLevel.Debug,
                                  string.Format("Manifest Application Version: {0}.{1}.{2}",
                                                softwareVersion.MajorVersion,
                                                softwareVersion.MinorVersion,
                                                 softwareVersion.Build));

                _logger.WriteLine(LoggingLevel.Debug,
                                  string.Format("Device reports serial number as : {0}", deviceVersion.SerialNumber));

                // The comparison runs only when both flags are false; a false result from
                // GreaterThan against the device version then throws
                // ApplicationVersionMismatchException and stops the operation.
                if ( !_relaxed && !_allowDowngrade && !_applicationVersion.GreaterThan((ApplicationVersion)parameter))
                {
                    throw new ApplicationVersionMismatchException(_applicationVersion, (ApplicationVersion)parameter);
                }

                // Any ApplicationVersion that gets past the comparison is a success and clears the
                // retry count.
                Retries = 0;
                returnVar = true;
            }
            else if (parameter is TimeoutObject)
            {
                // Retries is incremented after the comparison, so with RetryLimit 2 the third
                // consecutive timeout throws.
                if (Retries++ >= RetryLimit)
                {
                    throw new CommunicationFailureException(string.Format("Retries exceeded: {0} allowed.", RetryLimit));
                }
            }
            else if(parameter is TranslationErrorObject)
            {
                throw new CommunicationFailureException(
                    string.Format("Received invalid version check response message: 0x{0}", ((TranslationErrorObject)parameter).ErrorBytes()));
            }

            // Parameters of any other type return false without using a retry.
            return returnVar;
        }
    }
}
