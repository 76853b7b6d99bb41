namespace Elronex.AlphaControl.Presentation.Controls
{
    /// <summary>
    /// Controls whether the automatic font sizing may make the font smaller, larger or both.
    /// </summary>
    public enum AutoShrinkFontResizeDirection
    {
        /// <summary>
        /// Shrink and grow font size
        /// </summary>
        ShrinkAndGrow,

        /// <summary>
        /// Shrink the font size
        /// </summary>
        Shrink,

        /// <summary>
        /// Grow the font size
        /// </summary>
        Grow
    }
}
