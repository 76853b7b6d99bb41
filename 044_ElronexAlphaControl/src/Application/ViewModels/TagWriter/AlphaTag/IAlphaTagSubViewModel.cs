/*
 * An AlphaTag editor entry with a user description, a list position and a favorite flag. Write and
 * Reset are available when CanWrite and CanReset allow them. The owner supplies the ReadAction and
 * WriteAction delegates, and SetData loads the content of a received message.
 */
using System;
using System.Windows.Controls;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    public interface IAlphaTagSubViewModel : IHaveDisplayName
    {
        //user input
        string Description { get; set; }

        bool IsWriteableMessage { get; set; }

        bool CanWrite { get; }

        bool CanReset { get; }

        bool IsFavorite { get; set; }

        int ListIndex { get; set; }

        Action ReadAction { get; set; }

        Action<object> WriteAction { get; set; }

        void Write();

        void Reset();
        
        void SetData(object messageData);
    }
}
