using System;

namespace Elronex.Theme.Controls
{
    /// <summary>
    /// Caption buttons a theme <see cref="Window"/> shows.
    /// </summary>
    [Flags]
    public enum WindowButton
    {
        None = 0,
        Minimize = 1,
        Maximize = 2,
        Close = 4
    }
}
