namespace Microsoft.Shell
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface to signal that an application wants to receive command line arguments from another
    /// instance.
    /// </summary>
    public interface ISingleInstanceApp
    {
        /// <summary>
        /// Signals the application that the command line arguments were sent from a new instance of the application.
        /// </summary>
        /// <param name="args">The list of command line arguments from the new process.</param>
        /// <returns>True, if the message was handled; otherwise false.</returns>
        bool SignalExternalCommandLineArgs(IList<string> args);
    }
}
