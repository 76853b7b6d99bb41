using ProtoBuf;
using Elronex.AlphaService.Telemetry.Helper;

namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
    /// <summary>
    /// Alpha Mitter peripheral device.
    /// </summary>
    public class AlphaMitter : DeviceBase, IAlphaMitter
    {
        /// <summary>
        /// New instances start out connected until a message says otherwise.
        /// </summary>
        private bool _isConnected = true;
        public AlphaMitter(int id)
        {
            this.Id = id;
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id { get; private set; }

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnected
        {
            // Reads take the shared read lock so they stay consistent with writes made through
            // SetPropertyIfChanged.
            get { using (ReadLock.Acquire()) return _isConnected; }
            set { SetPropertyIfChanged(() => IsConnected, ref _isConnected, value); }
        }

        #endregion

        /// <summary>
        /// Fills this instance with message data.
        /// </summary>
        /// <param name="protoBuf">Message data</param>
        public void FromProtoBuf(IExtensible protoBuf)
        {

        }

        /// <summary>
        /// Creates a message with the data contained in this instance.
        /// </summary>
        /// <returns>
        /// Message containing the instance's data
        /// </returns>
        public IExtensible ToProtoBuf()
        {
            // Serialization always returns null and FromProtoBuf ignores its input, so only Id and
            // IsConnected carry state.
            return null;
        }
    }
}
