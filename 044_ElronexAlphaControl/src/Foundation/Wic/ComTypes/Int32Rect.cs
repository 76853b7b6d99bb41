/*
 * The sequential layout keeps the four int fields in x, y, width, height order for native interop.
 */
namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential)]
    internal struct Int32Rect
    {
        internal int x;
        internal int y;
        internal int width;
        internal int height;
    }
}
