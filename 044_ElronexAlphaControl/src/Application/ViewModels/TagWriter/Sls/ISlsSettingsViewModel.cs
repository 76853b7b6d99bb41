/*
 * SLS settings screen with validation through IDataErrorInfo. It has write, reset, and load and
 * save commands for defaults.
 */
using System;
using System.ComponentModel;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    public interface ISlsSettingsViewModel : ISlsSubViewModel, IDisposable, IDataErrorInfo, INotifyPropertyChanged
    {
        void Write();
        void LoadDefault();
        void SaveDefault();
        void Reset();
    }
}
