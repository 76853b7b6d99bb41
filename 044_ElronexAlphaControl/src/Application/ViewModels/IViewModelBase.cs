using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Elronex.AlphaControl.Application.ViewModels
{
    /// <summary>
    /// All viewmodels should implement this abstraction.
    /// </summary>
    public interface IViewModelBase : IDisposable
    {
        string DisplayName { get; set; }

        /// <summary>
        /// Expression-based notification keeps property names checked at compile time.
        /// </summary>
        void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property);
    }
}
