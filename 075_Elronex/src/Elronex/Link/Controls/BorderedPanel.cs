/*
 * Panel that draws a border with a gap in its left edge. SetNonDrawArea sets the gap's vertical
 * range and forces a repaint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elronex.Link.Controls
{
    public class BorderedPanel : Panel
    {
        private int topY;
        private int bottomY;
        private readonly Pen pen;

        public BorderedPanel(Pen pen)
        {
            this.pen = pen;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.DrawLine(pen, 1, 1, ClientSize.Width - 1, 1);  //top
            e.Graphics.DrawLine(pen, ClientSize.Width - 1, 1, ClientSize.Width - 1, ClientSize.Height - 1);  //right
            e.Graphics.DrawLine(pen, ClientSize.Width - 1, ClientSize.Height - 1, 1, ClientSize.Height - 1);  //bottom
            // The left edge is drawn in two segments around the gap. For example, topY 10 and
            // bottomY 40 give an upper segment from y 13 to 1 and a lower segment from the bottom
            // to y 38.
            e.Graphics.DrawLine(pen, 2, ClientSize.Height - 1, 2, bottomY - 2);  //left lower
            e.Graphics.DrawLine(pen, 3, topY + 3, 3, 1);  //left upper

        }

        public void SetNonDrawArea(int y1, int y2)
        {
            // The two arguments may come in either order. Sorting them keeps topY at or above
            // bottomY.
            if (y1 < y2)
            {
                topY = y1;
                bottomY = y2;
            }
            else
            {
                topY = y2;
                bottomY = y1;
            }

            // Invalidate queues a repaint so OnPaint redraws the border with the new gap.
            Invalidate();
        }
    }
}
