using System;

namespace Elronex.Trace
{
    /// <summary>
    /// One line written to the trace log.
    /// </summary>
    public class TraceEventArgs : EventArgs
    {
        public TraceEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
