// Stand-in for Caliburn.Micro 1.x (WPF; not served): property change notification and the bindable collection.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Caliburn.Micro
{
    /// <summary>
    /// Caliburn.Micro's INotifyPropertyChangedEx also has an IsNotifying property, so callers of
    /// this interface cannot switch notifications off.
    /// </summary>
    public interface INotifyPropertyChangedEx : INotifyPropertyChanged
    {
        void NotifyOfPropertyChange(string propertyName);

        void Refresh();
    }

    /// <summary>
    /// Raises PropertyChanged on the UI thread (see <see cref="Execute.OnUIThread"/>).
    /// </summary>
    public class PropertyChangedBase : INotifyPropertyChangedEx
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Tells listeners that every property changed.</summary>
        public virtual void Refresh()
        {
            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// This stub always raises the event, whereas Caliburn.Micro's PropertyChangedBase raises
        /// it only while IsNotifying is true.
        /// </summary>
        public virtual void NotifyOfPropertyChange(string propertyName)
        {
            Execute.OnUIThread(() => OnPropertyChanged(new PropertyChangedEventArgs(propertyName)));
        }

        public virtual void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange(GetMemberName(property));
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal static string GetMemberName(LambdaExpression expression)
        {
            var body = expression.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }

            return ((MemberExpression)body).Member.Name;
        }
    }

    public interface IObservableCollection<T> : IList<T>, INotifyPropertyChangedEx, INotifyCollectionChanged
    {
        void AddRange(IEnumerable<T> items);

        void RemoveRange(IEnumerable<T> items);
    }

    /// <summary>
    /// An ObservableCollection whose changes are made on the UI thread, so views bound to it may be fed from
    /// any thread. AddRange/RemoveRange raise one Reset instead of one event per item.
    /// </summary>
    public class BindableCollection<T> : ObservableCollection<T>, IObservableCollection<T>
    {
        /// <summary>
        /// This flag is kept private here, while the library exposes it as the IsNotifying
        /// property.
        /// </summary>
        private bool _isNotifying = true;

        public BindableCollection()
        {
        }

        public BindableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        public void NotifyOfPropertyChange(string propertyName)
        {
            if (_isNotifying)
            {
                Execute.OnUIThread(() => OnPropertyChanged(new PropertyChangedEventArgs(propertyName)));
            }
        }

        /// <summary>Tells listeners that the count, the indexer and every item changed.</summary>
        public void Refresh()
        {
            Execute.OnUIThread(() =>
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            });
        }

        protected override void InsertItem(int index, T item)
        {
            Execute.OnUIThread(() => base.InsertItem(index, item));
        }

        protected override void SetItem(int index, T item)
        {
            Execute.OnUIThread(() => base.SetItem(index, item));
        }

        protected override void RemoveItem(int index)
        {
            Execute.OnUIThread(() => base.RemoveItem(index));
        }

        protected override void ClearItems()
        {
            Execute.OnUIThread(() => base.ClearItems());
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_isNotifying)
            {
                base.OnCollectionChanged(e);
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_isNotifying)
            {
                base.OnPropertyChanged(e);
            }
        }

        public virtual void AddRange(IEnumerable<T> items)
        {
            Execute.OnUIThread(() =>
            {
                _isNotifying = false;
                var index = Count;
                foreach (var item in items)
                {
                    base.InsertItem(index++, item);
                }

                _isNotifying = true;
                Refresh();
            });
        }

        public virtual void RemoveRange(IEnumerable<T> items)
        {
            Execute.OnUIThread(() =>
            {
                _isNotifying = false;
                foreach (var item in new List<T>(items))
                {
                    var index = IndexOf(item);
                    if (index >= 0)
                    {
                        base.RemoveItem(index);
                    }
                }

                _isNotifying = true;
                Refresh();
            });
        }
    }
}
