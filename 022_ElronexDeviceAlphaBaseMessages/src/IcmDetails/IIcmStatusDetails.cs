using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Elronex.Device.AlphaBase.Messages.IcmDetails
{
    /// <summary>
    /// Detailed status message content bases class.
    /// </summary>
    public interface IIcmStatusDetails : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets raw message content data
        /// </summary>
        IEnumerable<byte> GetData();

        /// <summary>
        /// Performs update of property content from raw content data.
        /// </summary>
        /// <param name="data">Raw message content data.</param>
        void SetData(IEnumerable<byte> data);
    }
}
