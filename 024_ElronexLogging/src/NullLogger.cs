/*
 * Discards every message at any level, for callers that need an ILogger but want no output.
 */
namespace Elronex.Logging
{
    public class NullLogger: ILogger
    {
        public void WriteLine(LoggingLevel logLevel, string format, params object[] parameters)
        {
        }

        public void Write(LoggingLevel logLevel, string format, params object[] parameters)
        {
        }
    }
}
