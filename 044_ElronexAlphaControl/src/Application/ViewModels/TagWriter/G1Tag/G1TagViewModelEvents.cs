/*
 * Event argument types passed between G1 tag view models and the tag writer: a CanWrite change, a
 * read request with an optional response callback, and a write request carrying the tag contents
 * with an optional success callback.
 */
using System;
using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    public class CanWriteEventArgs : EventArgs
    {
        public bool CanWrite {get; private set;}
        public CanWriteEventArgs(bool canWrite)
        {
            CanWrite = canWrite;
        }
    }

    public class ReadRequestEventArgs : EventArgs
    {
        /// <summary>
        /// May be null; RequestARead() without a callback passes null.
        /// </summary>
        public Action<G1TagDataResponse> OnContentsReadSuccessfully { get; private set; }
        public ReadRequestEventArgs(Action<G1TagDataResponse> onContentsReadSuccessfully)
        {
            OnContentsReadSuccessfully = onContentsReadSuccessfully;
        }
    }

    public class WriteRequestEventArgs : EventArgs
    {
        public G1TagContents ContentsToWrite { get; private set; }
        public Action OnContentsWrittenSuccessfully {get; private set;}

        /// <summary>
        /// Write request with no success callback.
        /// </summary>
        public WriteRequestEventArgs(G1TagContents contents) : this(contents, null) { }

        public WriteRequestEventArgs(G1TagContents contents, Action onContentsWrittenSuccessfully)
        {
            ContentsToWrite = contents;
            OnContentsWrittenSuccessfully = onContentsWrittenSuccessfully;
        }
    }
}
