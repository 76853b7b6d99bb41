using System.Drawing;

namespace Elronex.Link
{
    public sealed class ContextMenuRequestedEventArgs
    {
        /// <summary>
        /// Client coordinates of the right click within the control that raised the event.
        /// </summary>
        public Point MousePosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuRequestedEventArgs"/> class.
        /// </summary>
        /// <param name="mousePosition">The Mouse position when the event was triggered.</param>
        public ContextMenuRequestedEventArgs(Point mousePosition)
        {
            MousePosition = mousePosition;
        }
    }
}
