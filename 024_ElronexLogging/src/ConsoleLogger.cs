/*
 * Prints formatted messages to the console only when their level is at or below the threshold
 * fixed at construction.
 */
using System;

namespace Elronex.Logging
{
    public class ConsoleLogger : ILogger
    {
        private readonly LoggingLevel loggingLevel;

        public ConsoleLogger(LoggingLevel logLevel)
        {
            this.loggingLevel = logLevel;
        }

        private bool LogThisMessage(LoggingLevel logLevel)
        {
            // Example: a threshold of Info (2) passes Error (1) and Info but drops Verbose (3),
            // and a threshold of Quiet (0) passes only Quiet messages.
            return logLevel <= this.loggingLevel;
        }
        
        public void WriteLine(LoggingLevel logLevel, string format, params object[] parameters)
        {
            if (LogThisMessage(logLevel))
            {
                System.Console.WriteLine(format, parameters);
            }
        }


        public void Write(LoggingLevel logLevel, string format, params object[] parameters)
        {
            if (LogThisMessage(logLevel))
            {
                System.Console.Write(format, parameters);
            }
        }
    }
}
