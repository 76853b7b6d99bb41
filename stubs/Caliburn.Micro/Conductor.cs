// Stand-in for Caliburn.Micro 1.x (WPF; not served): conductors, screens that own and activate other screens
// (one active item; or a collection of items of which one is active).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Caliburn.Micro
{
    public interface IConductor : INotifyPropertyChangedEx
    {
        void ActivateItem(object item);

        void DeactivateItem(object item, bool close);
    }

    public abstract class ConductorBase<T> : Screen, IConductor where T : class
    {
        public abstract void ActivateItem(T item);

        public abstract void DeactivateItem(T item, bool close);

        void IConductor.ActivateItem(object item)
        {
            ActivateItem((T)item);
        }

        void IConductor.DeactivateItem(object item, bool close)
        {
            DeactivateItem((T)item, close);
        }

        /// <summary>Makes this conductor the parent of an item about to be activated.</summary>
        protected virtual T EnsureItem(T newItem)
        {
            var child = newItem as IChild;
            if (child != null && !ReferenceEquals(child.Parent, this))
            {
                child.Parent = this;
            }

            return newItem;
        }
    }

    public abstract class ConductorBaseWithActiveItem<T> : ConductorBase<T> where T : class
    {
        private T _activeItem;

        /// <summary>Setting it activates the item (as ActivateItem).</summary>
        public T ActiveItem
        {
            get { return _activeItem; }
            set { ActivateItem(value); }
        }

        /// <summary>Deactivates (closes, if asked) the current item and activates the new one.</summary>
        protected virtual void ChangeActiveItem(T newItem, bool closePrevious)
        {
            ScreenExtensions.TryDeactivate(_activeItem, closePrevious);

            newItem = EnsureItem(newItem);
            if (IsActive)
            {
                ScreenExtensions.TryActivate(newItem);
            }

            _activeItem = newItem;
            // No ActivationProcessed event is raised after the change here, unlike Caliburn.Micro,
            // whose ChangeActiveItem reports each activation through it.
            NotifyOfPropertyChange(nameof(ActiveItem));
        }
    }

    /// <summary>Conducts one item at a time; activating another item closes the previous one.</summary>
    public class Conductor<T> : ConductorBaseWithActiveItem<T> where T : class
    {
        public override void ActivateItem(T item)
        {
            if (item != null && item.Equals(ActiveItem))
            {
                if (IsActive)
                {
                    ScreenExtensions.TryActivate(item);
                }

                return;
            }

            // The current item is closed without asking whether it can close, unlike
            // Caliburn.Micro. There the conductor first runs its CloseStrategy and keeps the
            // current item active when that refuses.
            ChangeActiveItem(item, true);
        }

        public override void DeactivateItem(T item, bool close)
        {
            if (item == null || !item.Equals(ActiveItem))
            {
                return;
            }

            // Closes without the CloseStrategy check that Caliburn.Micro runs first when close is
            // true.
            ChangeActiveItem(default(T), close);
        }

        protected override void OnActivate()
        {
            ScreenExtensions.TryActivate(ActiveItem);
        }

        protected override void OnDeactivate(bool close)
        {
            ScreenExtensions.TryDeactivate(ActiveItem, close);
        }

        public class Collection
        {
            /// <summary>
            /// Holds a collection of items of which one is active; activating another item only deactivates the
            /// previous one, closing an item removes it and activates a neighbour.
            /// </summary>
            public class OneActive : ConductorBaseWithActiveItem<T>
            {
                private readonly BindableCollection<T> _items = new BindableCollection<T>();

                public OneActive()
                {
                    _items.CollectionChanged += (sender, e) =>
                    {
                        switch (e.Action)
                        {
                            case NotifyCollectionChangedAction.Add:
                            case NotifyCollectionChangedAction.Replace:
                                SetParents(e.NewItems, this);
                                if (e.Action == NotifyCollectionChangedAction.Replace)
                                {
                                    SetParents(e.OldItems, null);
                                }
                                break;
                            case NotifyCollectionChangedAction.Remove:
                                SetParents(e.OldItems, null);
                                break;
                            case NotifyCollectionChangedAction.Reset:
                                SetParents(_items, this);
                                break;
                        }
                    };
                }

                public IObservableCollection<T> Items
                {
                    get { return _items; }
                }

                private void SetParents(System.Collections.IEnumerable items, object parent)
                {
                    foreach (var child in items.OfType<IChild>())
                    {
                        child.Parent = parent;
                    }
                }

                public override void ActivateItem(T item)
                {
                    if (item != null && item.Equals(ActiveItem))
                    {
                        if (IsActive)
                        {
                            ScreenExtensions.TryActivate(item);
                        }

                        return;
                    }

                    ChangeActiveItem(item, false);
                }

                public override void DeactivateItem(T item, bool close)
                {
                    if (item == null)
                    {
                        return;
                    }

                    if (!close)
                    {
                        ScreenExtensions.TryDeactivate(item, false);
                        return;
                    }

                    // As in Conductor<T>, this closing path skips Caliburn.Micro's CloseStrategy
                    // check, so the item is closed and removed even if it would refuse.
                    if (item.Equals(ActiveItem))
                    {
                        var index = _items.IndexOf(item);
                        ChangeActiveItem(DetermineNextItemToActivate(_items, index), true);
                    }
                    else
                    {
                        ScreenExtensions.TryDeactivate(item, true);
                    }

                    _items.Remove(item);
                }

                /// <summary>The neighbour of the item at lastIndex: the one before it, else the one after it, else none.</summary>
                protected virtual T DetermineNextItemToActivate(IList<T> list, int lastIndex)
                {
                    if (lastIndex > 0 && lastIndex - 1 < list.Count)
                    {
                        return list[lastIndex - 1];
                    }

                    if (lastIndex + 1 < list.Count)
                    {
                        return list[lastIndex + 1];
                    }

                    return default(T);
                }

                /// <summary>A null item stands for the neighbour of the active item; a new item joins Items.</summary>
                protected override T EnsureItem(T newItem)
                {
                    if (newItem == null)
                    {
                        newItem = DetermineNextItemToActivate(_items, ActiveItem != null ? _items.IndexOf(ActiveItem) : 0);
                    }
                    else if (!_items.Contains(newItem))
                    {
                        _items.Add(newItem);
                    }

                    return base.EnsureItem(newItem);
                }

                protected override void OnActivate()
                {
                    ScreenExtensions.TryActivate(ActiveItem);
                }

                protected override void OnDeactivate(bool close)
                {
                    if (close)
                    {
                        foreach (var item in _items.OfType<IDeactivate>().ToList())
                        {
                            item.Deactivate(true);
                        }

                        _items.Clear();
                    }
                    else
                    {
                        ScreenExtensions.TryDeactivate(ActiveItem, false);
                    }
                }
            }
        }
    }
}
