/*
 * Level-tagged formatted output, with or without a trailing newline, shared by both loggers.
 */
namespace Elronex.Logging
{
    public interface ILogger
    {
        void WriteLine(LoggingLevel logLevel, string format, params object[] parameters);

        void Write(LoggingLevel logLevel, string format, params object[] parameters);
    }
}
