/*
 * Orders verbosity by number, and aliases share values, so Warning filters exactly like Error and
 * Debug like Verbose.
 */
namespace Elronex.Logging
{
    public enum LoggingLevel
    {
        Error = 1,
        Info = 2,
        Verbose = 3,
        Quiet = 0, Warning = Error, kWarning = Error, Regular = Info,
        Debug = Verbose, Trace = Verbose, kTrace = Verbose, Low = Verbose, Timing = Verbose, Multiline = Verbose,
    }
}
