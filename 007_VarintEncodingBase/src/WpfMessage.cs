/*
 * Adds property-change notification to Message. Subscriptions go through explicit add and remove
 * accessors that guard the backing delegates with locks, and the protected OnPropertyChanging and
 * OnPropertyChanged methods raise the two events for derived classes.
 */
using System.ComponentModel;

namespace VarintEncodingBase
{
    public abstract class WpfMessage : Message, INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// These locks are static, so subscription changes on every instance share one lock object
        /// per event, and PropertyChanging uses its own separate lock.
        /// </summary>
        private static readonly object PropChangedLock = new object();
        private static readonly object PropChangingLock = new object();
        private PropertyChangedEventHandler onPropertyChangedHandler;
        private PropertyChangingEventHandler onPropertyChangingHandler;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { lock (PropChangedLock) { onPropertyChangedHandler += value; } }
            remove { lock (PropChangedLock) { onPropertyChangedHandler -= value; } }
        }
        protected void OnPropertyChanged(string propertyName)
        {
            // Raises the event only when at least one handler is subscribed, with this instance as
            // the sender.
            if (onPropertyChangedHandler != null) onPropertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangingEventHandler PropertyChanging
        {
            add { lock (PropChangingLock) { onPropertyChangingHandler += value; } }
            remove { lock (PropChangingLock) { onPropertyChangingHandler -= value; } }
        }
        protected void OnPropertyChanging(string propertyName)
        {
            if (onPropertyChangingHandler != null) onPropertyChangingHandler(this, new PropertyChangingEventArgs(propertyName));
        }
    }
}
