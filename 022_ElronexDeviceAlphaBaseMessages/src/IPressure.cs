using System;
using System.ComponentModel;

namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Holds pressure information.
    /// </summary>
    public interface IPressure : INotifyPropertyChanging, INotifyPropertyChanged, IComparable
    {
        /// <summary>
        /// Gets or sets pressure in pounds per square inch (PSI).
        /// </summary>
        double Psi { get; set; }

        /// <summary>
        /// Gets or sets pressure in bar.
        /// </summary>
        double Bar { get; set; }
    }
}
