using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Elronex.Device.AlphaBase.Messages.IcmDetails
{
    /// <summary>
    /// Base implementation of detailed status message content.
    /// </summary>
    public abstract class IcmStatusDetailsBase : IIcmStatusDetails
    {
        /// <summary>
        /// Implements getting message content as raw bytes.
        /// </summary>
        public abstract IEnumerable<byte> GetData();
        
        /// <summary>
        /// Event to handle property change. Inherited from <see cref="INotifyPropertyChanged"/>.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Performs portion of update property content related to this parent class.
        /// Description of algorithm is included in derived class documentation for each message.
        /// </summary>
        public virtual void SetData(IEnumerable<byte> data)
        {
            // An empty property name tells listeners that every property may have changed, so
            // derived classes can parse bytes first and then call this base last to raise one
            // notification.
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Base implementation for emiting property changed event.
        /// </summary>
        /// <param name="propertyName">Name of property emiting event.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate through the null-conditional operator avoids a race if the last
            // handler unsubscribes between check and call; with no subscribers nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
