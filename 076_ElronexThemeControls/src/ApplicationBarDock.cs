namespace Elronex.Theme.Controls
{
    /// <summary>
    /// Specifies how the ApplicationBar should be attached to an edge
    /// </summary>
    public enum ApplicationBarDock
    {
        /// <summary>
        /// Attaches the ApplicationBar to the left edge
        /// </summary>
        Left,

        /// <summary>
        /// Attaches the ApplicationBar to the right edge
        /// </summary>
        Right
    }
}
