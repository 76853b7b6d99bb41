/*
 * List view that turns each refresh into individual Remove and Add notifications. It compares the
 * filtered list against a snapshot taken at the last change. A Reset notification is not passed to
 * the base; the view raises Invalidated instead.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    public class PivotListCollectionView : ListCollectionView
    {
        public PivotListCollectionView(IList list) : base(list)
        {
            _lastFilteredList = new ArrayList(list);
        }

        public event EventHandler<EventArgs> Invalidated;

        protected override void RefreshOverride()
        {
            base.RefreshOverride();
            RefreshView();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (args.Action == NotifyCollectionChangedAction.Reset)
            {
                // The base view does not handle Reset here, and the snapshot is not taken again.
                OnInvalidated();
            }
            else
            {
                try
                {
                    base.OnCollectionChanged(args);
                }
                catch (Exception)
                {
                }

                // The snapshot follows every forwarded change, so the next refresh diffs only
                // against the latest contents.
                _lastFilteredList = new ArrayList(InternalList);
            }
        }

        #region Private Helpers

        private ArrayList _lastFilteredList;

        private void OnInvalidated()
        {
            var invalidated = Invalidated;
            if (invalidated != null)
                invalidated(this, EventArgs.Empty);
        }

        private void RefreshView()
        {
            if (_lastFilteredList != null)
            {
                // Both lists are built with ToList before any event is raised, so the snapshot
                // updates inside OnCollectionChanged cannot change them mid-loop. Example:
                // snapshot {A,B,C} and current {B,C,D} raise Remove A, then Add D. Contains is a
                // linear search, so the cost grows with the product of both sizes.
                var itemsRemoved = _lastFilteredList.Cast<object>().Where(obj => !InternalList.Contains(obj)).ToList();
                var itemsAdded = InternalList.Cast<object>().Where(obj => !_lastFilteredList.Contains(obj)).ToList();

                foreach (var item in itemsRemoved)
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));

                foreach (var item in itemsAdded)
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
            }

            _lastFilteredList = new ArrayList(InternalList);
        }

        #endregion
    }
}
