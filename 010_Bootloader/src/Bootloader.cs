using System;
using Elronex.MessageHandling;
using Elronex.Logging;

namespace Bootloader
{
    /// <summary>
    /// This class is the main entry into the USART Bootloader code.  
    /// </summary>
    public class Bootloader
    {
        /// <summary>
        /// A communication failure is logged and then passed on to the caller; other exceptions
        /// pass through as well.
        /// </summary>
        public void Bootload(IDeviceReaderWriter communicationStream, CommunicationTemplate template, ILogger logger)
        {
            try
            {
                template.Execute(communicationStream);
            }
            catch (CommunicationFailureException)
            {
                logger.WriteLine(LoggingLevel.Regular, "Exception occurred... expectation not met received");
                throw;
            }
        }
    }
}
