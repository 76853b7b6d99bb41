namespace Elronex.Theme.Controls.Popups
{
    /// <summary>
    /// Where a <see cref="PopupWithCallout"/> opens relative to its placement target.
    /// </summary>
    public enum PopupPlacementMode
    {
        /// <summary>
        /// Below the target, right edges aligned (above it where there is no room below).
        /// </summary>
        BottomRight,

        /// <summary>
        /// Centred over the target.
        /// </summary>
        Overlap
    }
}
