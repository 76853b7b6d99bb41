/*
 * Extends a cloud page with Show and a registration step that runs as a Caliburn.Micro coroutine,
 * gated by CanNavigateRegister.
 */
using System.Collections.Generic;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.Cloud
{
    public interface ICloudServiceRegisterViewModel : ICloudServicePageViewModel
    {
        bool CanNavigateRegister { get; }

        void Show();

        IEnumerable<IResult> NavigateRegister();
    }
}
