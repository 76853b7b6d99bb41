/*
 * Collection view source that always makes a PivotListCollectionView, so bound pivot items get add
 * and remove diffs on refresh.
 */
using System.ComponentModel;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    public class PivotCollectionViewSource : CollectionViewSource
    {
        /// <summary>
        /// CollectionViewType can only be set while the source is initializing, so the assignment
        /// is wrapped in BeginInit/EndInit. The finally block ends initialization even if the
        /// assignment throws.
        /// </summary>
        public PivotCollectionViewSource()
        {
            ((ISupportInitialize)this).BeginInit();
            try
            {
                CollectionViewType = typeof(PivotListCollectionView);
            }
            finally
            {
                ((ISupportInitialize)this).EndInit();
            }
        }
    }
}
