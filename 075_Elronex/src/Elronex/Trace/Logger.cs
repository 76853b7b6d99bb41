using System;

namespace Elronex.Trace
{
    /// <summary>
    /// Used to hold lines of information to output for debugging or status gathering when using a console application.
    /// The information is used to output using the console.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// This is the mono-cast delegate that java refers to as the 'observer' pattern for firing events to the chunk of code
        /// who is wearing the 'observer' hat.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public delegate void WriteObserver(object sender, TraceEventArgs args);

        /// <summary>
        /// This is the actual event statement, the object that fires based on the Delegate.
        /// </summary>
        public static event WriteObserver OnTraceMessage;

        /// <summary>
        /// Event handler, only fires when someone is attached.
        /// </summary>
        /// <param name="args"></param>
        static void FireOnTraceMessageEvent(TraceEventArgs args) 
        {
            // With no subscriber the message is dropped. Handlers run synchronously on the
            // caller's thread with a null sender, so an exception in a handler surfaces in
            // whatever code logged, such as GetDisplayUnits.
            if (OnTraceMessage != null) 
                OnTraceMessage(null,args);
        }

        /// <summary>
        /// Normal text output only
        /// </summary>
        /// <param name="message"></param>
        public static void Write(string message)
        {
            // Write and WriteLine raise the same event with the same text, and neither adds a line
            // break.
            FireOnTraceMessageEvent(new TraceEventArgs(message)); 
        }

        /// <summary>
        /// NOT used to insert a '\r\n', that is up to the programmer. The 'line' here 
        /// is hte concept of a line of text verbage in context of this logger namespace.
        /// </summary>
        /// <param name="message"></param>
        public static void WriteLine(string message) 
        {
            FireOnTraceMessageEvent(new TraceEventArgs(message)); 
        }
    }
}
