/*
 * Event data telling whether an operation succeeded and, through the two-argument constructor, the
 * exception behind it; otherwise Error stays null.
 */
using System;

namespace Lib.TagManager
{
    public class CompletedEventArgs : EventArgs
    {
        public bool Succeeded { get; protected set; }
        public Exception Error { get; protected set; }

        public CompletedEventArgs(bool succeeded)
        {
            Succeeded = succeeded;
        }

        public CompletedEventArgs(bool succeeded, Exception e)
        {
            Succeeded = succeeded;
            Error = e;
        }
    }
   }
