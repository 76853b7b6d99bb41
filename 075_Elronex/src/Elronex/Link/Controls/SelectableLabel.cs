/*
 * Makes a centred label act like a selectable button. Hover, press and selected states each get
 * their own background colour. A mouse press followed by a release over the label selects it, and
 * selecting raises the Selected event and draws a border with the given pen. UnSelect only resets
 * the look and raises no event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elronex.Link.Controls
{
    public sealed class SelectableLabel : Label
    {
        private EventHandler<EventArgs> selectedHandler;
        /// <summary>
        /// The lock object is static, so subscriptions on all labels share one lock.
        /// </summary>
        private static readonly object SyncLock = new object();

        public event EventHandler<EventArgs> Selected
        {
            add
            {
                lock (SyncLock)
                {
                    selectedHandler += value;
                }

            }

            remove
            {
                lock (SyncLock)
                {
                    selectedHandler -= value;
                }
            }
        }

        void OnSelected()
        {
            if (selectedHandler != null)
                selectedHandler(this, new EventArgs());
        }

        /// <summary>
        /// ControlIndex is only stored here, and nothing in this class reads it.
        /// </summary>
        public int ControlIndex
        {
            get { return controlIndex; }
            set { controlIndex = value; }
        }

        public SelectableLabel(Color mouseEnterColor,Color mousePressedColor,Color selectedColor,Color normalColor, Font font,Pen borderPen)
        {
            Font=font;
            this.mouseEnterColor = mouseEnterColor;
            this.mousePressedColor = mousePressedColor;
            this.selectedColor = selectedColor;
            pen = borderPen;
            this.TextAlign = ContentAlignment.MiddleCenter;
            this.normalColor = normalColor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The border is drawn only while the label is selected and a pen was supplied, so a
            // null pen leaves a selected label with no border.
            if (isSelected && pen!=null)
            {
                e.Graphics.DrawLine(pen, 1, 1, ClientSize.Width + 1, 1);
                e.Graphics.DrawLine(pen, ClientSize.Width + 1, 1, ClientSize.Width + 1, ClientSize.Height - 1);
                e.Graphics.DrawLine(pen, ClientSize.Width + 1, ClientSize.Height - 1, 1, ClientSize.Height-1);
                e.Graphics.DrawLine(pen, 1, ClientSize.Height - 1, 1, 1);
            }

        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (!isSelected) 
                BackColor = mouseEnterColor;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (!isSelected) 
                BackColor = normalColor;
            // Clearing mouseDown on leave means a press that ends outside the label does not
            // select it.
            mouseDown = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The pressed colour is applied even when the label is already selected.
            this.BackColor = mousePressedColor;
            mouseDown = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (mouseDown)
            {
                Select();
            }
            mouseDown = false;
        }

        public void UnSelect()
        {
            isSelected = false;
            BackColor = normalColor;
           Invalidate();
        }
        /// <summary>
        /// Select raises Selected every time, even when the label is already selected, and it does
        /// not unselect any other label.
        /// </summary>
        public void Select()
        {
            BackColor = selectedColor;
            isSelected = true;
            OnSelected();
            Invalidate();
        }

        private readonly Color mouseEnterColor;
        private readonly Color mousePressedColor;
        private readonly Color selectedColor;
        private readonly Color normalColor;
        readonly Pen pen;
        bool isSelected;
        bool mouseDown;
        private int controlIndex;
        
    }
}
