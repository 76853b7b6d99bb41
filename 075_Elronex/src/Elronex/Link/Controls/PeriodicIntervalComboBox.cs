using System.Windows.Forms;
using Elronex.Link.UI;

namespace Elronex.Link.Controls
{
    /// <summary>
    /// Combo box for the periodic log intervals.
    /// </summary>
    public class PeriodicIntervalComboBox : ComboBox
    {
        private System.ComponentModel.IContainer components = null;

        public PeriodicIntervalComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the selected value of the combo box.
        /// </summary>
        public byte SelectedPeriodicLogInterval
        {
            // Needs a selected ComboItem, since a null selection throws.
            get { return ((ComboItem) SelectedItem).Value; }
        }

        public void SetIndexForAverageMeasureMode()
        {
            // Needs at least four items, or the setter throws ArgumentOutOfRangeException.
            SelectedIndex = 3;
        }

        /// <summary>
        /// Given an interval value, get the
        /// combo item that has the specified value.
        /// </summary>
        public ComboItem GetPeriodicComboItem(int intervals)
        {
            foreach (var i in Items)
            {
                var item = (ComboItem) i;
                if (item.Value == intervals) return item;
            }
            // Falls back to the first item when no value matches. An empty list throws.
            return (ComboItem) Items[0];
        }

        /// <summary>
        /// Given an interval value, get the
        /// combo item index that has the specified value.
        /// </summary>
        public int GetPeriodicComboIndex(int intervals)
        {
            var item = GetPeriodicComboItem(intervals);
            // Because of the fallback, this is never -1 for a non-empty list.
            return Items.IndexOf(item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
