/*
 * Contract for one M1 configuration sub-screen. It exposes the M1ConfigModel it shows and its list
 * position, and has commands to display, add, edit, save, reset and go back. Under
 * Caliburn.Micro's action convention, each Can property guards the method of the same name.
 */
using System.ComponentModel;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IM1ConfigSubViewModel : IHaveDisplayName, INotifyPropertyChanged
    {
        bool IsWriteableMessage { get; }
        int ListIndex { get; }
        M1ConfigModel Config { get; }

        bool CanReset { get; }
        bool CanGoBack { get; }
        bool CanAdd { get; }
        bool CanWrite { get; }
        bool CanEdit { get; }
        bool CanSave { get; }
        
        /// <summary>
        /// CanDisplayConfig takes the same model as DisplayConfig, so a model can be tested before
        /// it is passed on.
        /// </summary>
        bool CanDisplayConfig(M1ConfigModel contents);
        void DisplayConfig(M1ConfigModel contents);
        void Add();
        /// <summary>
        /// Back is the only command here that returns a result, a bool.
        /// </summary>
        bool Back();
        void Reset();
        void Save();
        void Edit();

    }
}
