/*
 * Contract for an M1 tag details screen. It tells whether writing is allowed, raises
 * CanWriteChanged for that flag, supplies the write request and receives transponder state.
 */
using System;
using Elronex.Device.SLS.TagWriter.Messages;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IM1TagDetailsViewModel
    {
        string Header { get; }
        bool CanWrite { get; }
        
        /// <summary>
        /// The request a caller hands to the tag writer when a write is started.
        /// </summary>
        M1TagConfigurationWriteRequest TagForWriting { get; }

        void OnTagWriterStateChanged(ITransponderInfo transponderInfo);

        event EventHandler<CanWriteEventArgs> CanWriteChanged;
    }
}
