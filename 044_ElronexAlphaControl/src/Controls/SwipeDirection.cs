/*
 * Swipe direction, internal to its assembly, with None as zero.
 */
namespace Elronex.AlphaControl.Controls
{
    internal enum SwipeDirection
    {
        None = 0,
        RightToLeft,
        LeftToRight        
    }
}
