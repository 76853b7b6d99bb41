using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using Elronex.Library;

namespace Elronex.AlphaService.Telemetry.Helper
{
    /// <summary>
    /// Base class for synchonized object properties which implement <see cref="INotifyPropertyChanged"/>
    /// It implements all logic for raising events for dependent property changes and events that
    /// are raised after a property value has been changed.
    /// The raise of the <see cref="INotifyPropertyChanged.PropertyChanged"/> event is synchronized with the assignment of the value to the property and the
    /// raising of the OnPropertyChanged event. (locked - option Lock=off)
    /// </summary>
    public abstract class SynchonizedNotifyPropertyChangedBase : NotifyPropertyChangedBase
    {
        #region Private Fields

        /// <summary>
        /// Static, so every instance of every derived type shares one lock; a write on any object
        /// blocks all others.
        /// </summary>
        private static readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        /// <summary>
        /// Access to a write lock context.  This is a global variable for thread synchronization.
        /// </summary>
        protected static readonly WriteLock WriteLock = new WriteLock(_lock); // Used for thread synchronization.

        /// <summary>
        /// Access to a read lock context.  This is a global variable for thread synchronization.
        /// </summary>
        protected static readonly ReadLock ReadLock = new ReadLock(_lock); // Used for thread synchronization.

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// The same shared lock for all instances.
        /// </summary>
        protected ReaderWriterLockSlim Lock
        {
            get { return _lock; }
        }
        #endregion Public Properties

        /// <summary>
        /// Performs the assignment of the value to the property.
        /// It uses a lock- to perform the assignment and raising of the OnPropertyChanged event is synchronized
        /// with the assignment of the value to the property.
        /// </summary>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="oldValue">The reference to the property member value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void SetValueOfProperty<T>(out T oldValue, T newValue)
        {
            // make Multi-thread safe
            using (WriteLock.Acquire())
            {
                // Only the assignment is under the write lock; the changing and changed events are
                // raised outside it.
                base.SetValueOfProperty<T>(out oldValue, newValue);
            }
        }

        /// <summary>
        /// Uses object.Equals, so value types are boxed and a reference type's Equals override
        /// decides whether anything is raised.
        /// </summary>
        protected virtual bool SetPropertyIfChanged<TResult, T>(Expression<System.Func<TResult>> propertySelector, ref T oldValue, T newValue, TelemetryDataSource dataSource)
        {
            if (!Equals(oldValue, newValue))
            {
                SetProperty(propertySelector, ref oldValue, newValue, dataSource);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Performs the setting of the value to the property, raising the events PropertyChanged, OnPropertyChanging and OnPropertyChanged.
        /// It uses the SetValueOfProperty method to perform the assignment of the value and it does
        /// only perform the change if the value really has been change.
        /// </summary>
        /// <typeparam name="TResult">The type of the T result.</typeparam>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="propertySelector">Selection expression that denotes the property to perform the set.</param>
        /// <param name="oldValue">The reference to the property member value.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="dataSource">The source that indicates the changing of a property.</param>
        protected virtual void SetProperty<TResult, T>(Expression<System.Func<TResult>> propertySelector, ref T oldValue, T newValue, TelemetryDataSource dataSource)
        {
            var memberExpr = propertySelector.Body as MemberExpression;
            if (memberExpr != null)
            {
                // Keeps the prior value because SetValueOfProperty overwrites oldValue before the
                // changed event needs it.
                var tempValue = oldValue;
                // Order matters: changing is raised with the old value still stored, changed only
                // after the assignment.
                OnPropertyChanging(memberExpr.Member.Name, oldValue, newValue, dataSource);
                SetValueOfProperty(out oldValue, newValue);
                OnPropertyChanged(memberExpr.Member.Name, tempValue, newValue, dataSource);
            }
        }

        /// <summary>
        /// Always builds the args, even if nothing listens; the selector overloads below check for
        /// handlers first.
        /// </summary>
        protected virtual void OnPropertyChanging<T>(string propertyName, T oldValue, T newValue, TelemetryDataSource dataSource)
        {
            OnPropertyChanging(new PropertyChangingWithDataSourceEventArgs<T>(propertyName, oldValue, newValue, dataSource));
        }

        protected virtual void OnPropertyChanged<T>(string propertyName, T oldValue, T newValue, TelemetryDataSource dataSource)
        {
            OnPropertyChanged(new PropertyChangedWithDataSourceEventArgs<T>(propertyName, oldValue, newValue, dataSource));
        }

        /// <summary>
        /// Raises the <see cref="NotifyPropertyChangedBase.PropertyChanging"/> event.
        /// </summary>
        /// <typeparam name="TResult">The type of the T result.</typeparam>
        /// <typeparam name="T">Then type of the newValue of the member.</typeparam>
        /// <param name="propertySelector">Selection expression that denotes the member whose change is about to be made.</param>
        /// <param name="oldValue">The previous value.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="dataSource">The source that indicates the changing of a property.</param>
        protected virtual void OnPropertyChanging<TResult, T>(Expression<System.Func<TResult>> propertySelector, T oldValue, T newValue, TelemetryDataSource dataSource)
        {
            // Skips building the member name when nobody listens; note the dataSource is not
            // passed on to this overload.
            if (HasPropertyChangingHandler)
            {
                var memberExpr = propertySelector.Body as MemberExpression;
                if (memberExpr != null)
                {
                    OnPropertyChanging(memberExpr.Member.Name, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="NotifyPropertyChangedBase.PropertyChanged"/> event.
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <typeparam name="T">Then type of the newValue of the member.</typeparam>
        /// <param name="propertySelector">Expression that exposes which member has been changed.</param>
        /// <param name="oldValue">The value of the member previous to the change.</param>
        /// <param name="newValue">The value of the member after the change.</param>
        /// <param name="dataSource">The source that indicates the changing of a property.</param>
        protected virtual void OnPropertyChanged<TResult, T>(Expression<System.Func<TResult>> propertySelector, T oldValue, T newValue, TelemetryDataSource dataSource)
        {
            // Skips the work when there are no listeners; the dataSource is not passed on here
            // either.
            if (HasPropertyChangedHandler)
            {
                var memberExpr = propertySelector.Body as MemberExpression;
                if (memberExpr != null)
                {
                    OnPropertyChanged(memberExpr.Member.Name, oldValue, newValue);
                }
            }
        }
    }
}
