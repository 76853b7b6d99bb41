namespace Elronex.Database.Installer
{
    /// <summary>
    /// Database manager interface with logging.
    /// </summary>
    public interface IDatabaseBase : IDatabase
    {
        /// <summary>
        /// Log event occured by writing one line of text.
        /// </summary>
        event LogEventHandler LogWriteLineEvent;

        /// <summary>
        /// Log event occured.
        /// </summary>
        event LogEventHandler LogWriteEvent;

        /// <summary>
        /// Write a text with new line in log.
        /// </summary>
        /// <param name="text">Text for write.</param>
        void LogWriteLine(string text);

        /// <summary>
        /// Write a text in log.
        /// </summary>
        /// <param name="text">Text for write.</param>
        void LogWrite(string text);
    }
}
